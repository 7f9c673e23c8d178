/*
 * Flashes a screen image when the player is damaged in survival mode, then fades it out. Each hit
 * sets damageFlashColor at once. The single FadeOut coroutine lowers alpha by 0.05 every 0.1
 * seconds, so full alpha clears in about two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TakeDamageVisual : MonoBehaviour
{
    public Image DamageImage;
    public Color damageFlashColor;
    public bool damaged;
    bool fadingOut;

    // Start is called before the first frame update
    void Start()
    {
        fadingOut = false;

        if (GameManager.instance.survival == true)
        {
            GameEvents.current.OnPlayerDamaged += DamagedTrue;
        }
            
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void DamagedTrue()
    {
        damaged = true;
        DamageFlash();
    }

    public void DamageFlash()
    {
        DamageImage.color = damageFlashColor;
        damaged = false;

        // A hit during a fade only resets the colour; the running fade continues from the new
        // alpha rather than a second one starting.
        if(!fadingOut)
        {
            StartCoroutine(FadeOut());
        }
    }

    public IEnumerator FadeOut()
    {
        fadingOut = true;
        while (DamageImage.color.a > 0f)
        {
            DamageImage.color -= new Color(0f, 0f, 0f, 0.05f);

            yield return new WaitForSeconds(0.1f);
        }

        fadingOut = false;
        StopCoroutine(FadeOut());
        yield return null;
    }
  
}
