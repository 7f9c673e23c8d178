/*
 * Projectile pushed forward once at start. When it has nearly stopped, it enables its explosion
 * collider for eight seconds and then destroys itself. Armada-tagged bodies pass through it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeCapsule : MonoBehaviour
{
    Rigidbody bullet;
	Player playerScript;
	GameObject player;

    public float distance = 20;
    public float destroyTimer;
    public Collider explodingCollider;

    // Start is called before the first frame update
    void Start()
    {
        bullet = GetComponent<Rigidbody>();
		bullet.AddForce(transform.forward * distance);

		player = GameObject.FindGameObjectWithTag("Player");
		playerScript = player.GetComponent<Player>();

	}

    private void FixedUpdate()
    {
		Debug.Log(bullet.velocity.sqrMagnitude);
		// 0.000515 is a squared speed, about 0.0227 units per second. The non-zero check, together
		// with zeroing the velocity, stops the coroutine from starting again on later steps while
		// the capsule stays at rest.
		if (bullet.velocity.sqrMagnitude <= 0.000515f)
		{
			if(bullet.velocity.sqrMagnitude != 0)
            {
				StartCoroutine("Explode");
				bullet.velocity = Vector3.zero;
			}
			
		}
	}

	private void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.CompareTag("Armada"))
		{
			Physics.IgnoreCollision(gameObject.GetComponent<Collider>(), collision.gameObject.GetComponent<Collider>());
		}

		if(collision.gameObject.CompareTag("Player"))
		{
			
		}
	}

	IEnumerator Explode()
	{
		explodingCollider.enabled = true;
		yield return new WaitForSeconds(8f);
		Destroy(this.gameObject);
	}

}
