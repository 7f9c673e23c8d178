using UnityEngine;

public class SoundManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GameEvents.current.OnLevelUp += PlayLevelUpAudio;
        GameEvents.current.OnOpenSurvDoor += PlayBuySound;
        GameEvents.current.OnBuyBuff += PlayBuySound;
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayLevelUpAudio()
    {
        AkSoundEngine.PostEvent("Play_LevelUp", gameObject);
    }

    public void PlayBuySound()
    {
        AkSoundEngine.PostEvent("Play_BuySound", gameObject);
    }
}
