/*
 * Breakable wall that loses health to player bullets and pops up a damage number for each hit.
 * When its health reaches zero, it shows its hidden tile objects and destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class WallDestroyScript : MonoBehaviour, IDamagable
{
    public float maxHealth;
    public List<GameObject> tiles;
    GameObject player;
    Player playerScript;
    [HideInInspector]
    public float bulletDamage;
    public GameObject DamageTextGO;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerScript = player.GetComponent<Player>();
        // Damage is read once here, so later changes to the player's damage do not reach this
        // wall.
        bulletDamage = playerScript.damage;

        for (int i = 0; i < tiles.Count; i++)
            tiles[i].SetActive(false);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "PlayerBullet")
        {
            ApplyDamage(bulletDamage);

            // ApplyDamage decrements maxHealth, which serves as current health.
            if (maxHealth <= 0)
            {
                for (int i = 0; i < tiles.Count; i++)
                {
                    tiles[i].SetActive(true);
                    Destroy(this.gameObject);
                }
            }
        }
    }

    public void ApplyDamage(float amount)
    {

        // show damage numbers
        Debug.Log("Spawning Text");
        var collider = GetComponent<Collider>();
        // Places the text a third of the collider's height above the wall's origin and 0.3 forward
        // on z.
        Vector3 pos = new Vector3(transform.position.x, transform.position.y + collider.bounds.size.y / 3, transform.position.z + 0.3f);

        GameObject DamageText = Instantiate(DamageTextGO, pos, Quaternion.Euler(90, 0, 0));

        DamageText.GetComponent<TMPro.TextMeshPro>().text = Mathf.RoundToInt(amount).ToString();


        maxHealth -= amount;
    }
}
