/*
 * Passes hits on a generator part to the parent GeneratorScript, which keeps the health. Start
 * caches the player's damage stat once, and each player bullet that hits this collider deals that
 * cached amount, not a value read from the bullet. ApplyDamage can also be called through
 * IDamagable; it shows a rounded damage number and forwards the full amount.
 */
using TMPro;
using UnityEngine;

public class GeneratorDeath : MonoBehaviour, IDamagable
{
    [Header("Designer Changeable")]
    private GeneratorScript mainScript;
    private Player playerScript;

    //bulletScript has bullet damage stat
	private Shoot bulletScript;

    private float bulletDamage;
    public GameObject DamageTextGO;

    // Start is called before the first frame update
    void Start()
    {
        mainScript = GetComponentInParent<GeneratorScript>();
        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        // This is read only once, so later changes to the player's damage stat never reach this
        // generator.
        bulletDamage = playerScript.damage;
    }


	/*
    if collision == player's bullet
        apply damage equal to bullet damage
        destory player bullet
    */
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("PlayerBullet"))
        {
            ApplyDamage(bulletDamage);

            Destroy(collision.gameObject);
        }

    }

    public void ApplyDamage(float amount)
    {
        Collider objCollider = GetComponent<Collider>();
        GameObject currentTextPrefab = DamageTextGO;
        Vector3 currentTextPos = new Vector3(transform.position.x, transform.position.y + (objCollider.bounds.size.y / 3), transform.position.z + 0.3f);
        // The text is written onto DamageTextGO itself before Instantiate, so the spawned copy
        // already carries it.
        currentTextPrefab.GetComponent<TextMeshPro>().text = Mathf.RoundToInt(amount).ToString();;
        Instantiate(currentTextPrefab, currentTextPos, Quaternion.Euler(90, 0, 0));


		mainScript.TakeDamage(amount);
    }
}
