using UnityEngine;
using TMPro;

//generator script for the generator node
public class GeneratorScript : MonoBehaviour
{
    //generator stats
    public float maxHealth;
    private float currentHealth;

    public GameObject Explosion;

    public GameObject GeneratorMesh;

    private bool isDead;

    void Start()
    {
        currentHealth = maxHealth;
    }

    //if not dead yet
    //     if currentHealth falls to 0
    //         spawn death explosion
    //         play death audio
    //         call Death
    private void Update()
    {
        if (currentHealth <= 0 && !isDead)
        {
            isDead = true;

			GameObject spawnExplosion1 = Instantiate(Explosion, gameObject.transform);
            spawnExplosion1.transform.parent = null;

            AkSoundEngine.PostEvent("Play_GeneratorSound", gameObject);

            Death();
        }
        
    }

    private void Death()
    {
        Destroy(GeneratorMesh);
    }

	public void TakeDamage(float value)
	{
		currentHealth -= value;
	}
}
