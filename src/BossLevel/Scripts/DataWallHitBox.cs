/*
 * Marks one wall section as damageable. DataWallFSM toggles isActive through SetActiveTrue and
 * SetActiveFalse. Update colours the section red while active and blue otherwise. Player bullets
 * pass their bulletDamage to the wall only while the section is active, and the bullet is not
 * destroyed here.
 */
using UnityEngine;

public class DataWallHitBox : MonoBehaviour
{
    DataWallFSM dataWallScript;
    [HideInInspector]
    public bool isActive;
    // Start is called before the first frame update
    void Start()
    {
        dataWallScript = gameObject.GetComponentInParent<DataWallFSM>();
    }

    // Update is called once per frame
    void Update()
    {
        if(isActive)
        {
            gameObject.GetComponent<Renderer>().material.color = Color.red;
        }else{
            gameObject.GetComponent<Renderer>().material.color = Color.blue;
        }
    }

    void OnCollisionEnter(Collision collision) //Collider
    {
        if (collision.gameObject.CompareTag("PlayerBullet") && isActive == true)
        {
            dataWallScript.ApplyDamage(collision.gameObject.GetComponent<Shoot>().bulletDamage);
        }
    }

    public void SetActiveTrue(){
        isActive = true;
    }

    public void SetActiveFalse(){
        isActive = false;
    }
}
