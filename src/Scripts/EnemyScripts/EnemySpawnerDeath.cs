/*
 * Acts as the spawner's hit receiver. A PlayerBullet that collides passes its Shoot.bulletDamage
 * to ApplyDamage and is destroyed. ApplyDamage shows a rounded damage number and lowers the parent
 * EnemySpawner's currentHealth, unless that spawner is indestructible.
 */
using UnityEngine;
using TMPro;

public class EnemySpawnerDeath : MonoBehaviour, IDamagable
{
    [Header("Designer Changeable")]
    EnemySpawner mainScript;
    GameObject hit;

    Shoot bulletScript;

    float bulletDamage;
    public GameObject DamageTextGO;

    void Start()
    {
        mainScript = GetComponentInParent<EnemySpawner>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("PlayerBullet"))
        {
            hit = collision.gameObject;
            bulletScript = hit.GetComponent<Shoot>();
            bulletDamage = bulletScript.bulletDamage;
            ApplyDamage(bulletDamage);
            Destroy(hit);
        }
    }

    public void ApplyDamage(float damage)
    {
        if (mainScript.indestructableBool == false)
        {
            Collider myCollider = GetComponent<Collider>();
            GameObject DamageNumber = DamageTextGO;
            Vector3 pos = new Vector3(transform.position.x, transform.position.y + myCollider.bounds.size.y / 3, transform.position.z + 0.3f);

            // The text is written on the referenced DamageTextGO object before Instantiate, so the
            // copy carries the number; for example, 12.6 becomes "13".
            DamageNumber.GetComponent<TextMeshPro>().text = Mathf.RoundToInt(damage).ToString();
            Instantiate(DamageNumber, pos, Quaternion.Euler(90, 0, 0));

            mainScript.currentHealth -= damage;
        }
    }
}
