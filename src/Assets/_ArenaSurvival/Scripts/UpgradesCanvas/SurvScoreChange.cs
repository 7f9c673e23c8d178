/*
 * Shows floating score pop-ups. Each call clones the gui_Text template at spawnPos and parents it
 * there. It then sets the colour and label, and the Die coroutine destroys the clone 0.8 seconds
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SurvScoreChange : MonoBehaviour
{
    public Color increaseScoreColor;
    public Color decreaseScoreColor;
    public Transform gui_Text;
    public Transform spawnPos;

    void Start()
    {
        
    }

    public void Increase_Score(float amount)
    {
        Transform font = Instantiate(gui_Text, spawnPos.position, spawnPos.rotation);
        font.transform.parent = spawnPos.transform;
        // The clone is activated explicitly, so the template itself may be kept inactive.
        font.gameObject.SetActive(true);
        font.GetComponent<TextMesh>().color = increaseScoreColor;
        // Prefixes a plus sign to the raw float, so 25 shows as +25. Decrease_Score prefixes a
        // minus sign and expects a positive amount.
        font.GetComponent<TextMesh>().text = "+" + amount.ToString();
        StartCoroutine(Die(font.gameObject, 0.8f));
    }

    public void Decrease_Score(float amount)
    {
        Transform font = Instantiate(gui_Text, spawnPos.position, spawnPos.rotation);
        font.transform.parent = spawnPos.transform;
        font.gameObject.SetActive(true);
        font.GetComponent<TextMesh>().color = decreaseScoreColor;
        font.GetComponent<TextMesh>().text = "-" + amount.ToString();
        StartCoroutine(Die(font.gameObject, 0.8f));
    }

    public IEnumerator Die(GameObject obj, float time)
    {
        // Counts scaled time, so pop-ups stay on screen while Time.timeScale is 0.
        yield return new WaitForSeconds(time);
        Destroy(obj);
        StopCoroutine(Die(obj, time));
        yield return null;
    }
}
