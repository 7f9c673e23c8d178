using UnityEngine;

public class BaseMobAggro : MonoBehaviour
{
    //main script of node
    private BaseMobScript baseScript;

	// Start is called before the first frame update
	void Start()
    {
        baseScript = GetComponentInParent<BaseMobScript>();
    }

    /*
    if player enters aggro
        add aggro to player
        if node is shell node
            enable rotation
        if node is not in isMoving
        start player follow
    */
    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.CompareTag("Player"))
        {
            other.gameObject.GetComponent <Skills>().AddAggro();
            
            if (baseScript.enemyType == BaseMobScript.EnemyEnum.ShellNode)
            {
                baseScript.isRotating = true;
            }
        }

        if (other.gameObject.CompareTag("Player"))
        {
            if (!(baseScript.GetIsMoving()))
            {
                baseScript.MoveToPlayer();              
            }
        }
    }

    /*
    if player exits aggro
        remove aggro from player
    */
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            other.gameObject.GetComponent<Skills>().RemoveAggro();
        }
    }
}
