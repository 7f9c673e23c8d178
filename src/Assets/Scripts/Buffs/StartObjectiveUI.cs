using UnityEngine;

public class StartObjectiveUI : MonoBehaviour
{
    // Start is called before the first frame update

    GameObject objectiveUI;
    void Start()
    {
        objectiveUI = this.gameObject;
        Time.timeScale = 0;
    }

    // Update is called once per frame

    void Update()
    {

    }

    public void StartLevel()
    {
        objectiveUI.SetActive(false);
        Time.timeScale = 1;
    }
}
