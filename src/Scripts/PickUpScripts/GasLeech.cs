/*
 * Cycles the gas: from wallTimer-like gasTimer onward its first child BoxCollider and MeshRenderer
 * are disabled, and at twice gasTimer they come back on. With gasTimer 4, the gas disappears at 4
 * s and returns at 8 s.
 */
using UnityEngine;

public class GasLeech : MonoBehaviour
{
    BoxCollider gasCollider;
    MeshRenderer gasRenderer;
    public float gasTimer;
    public float damageTimer;
    private float startTimer;
    // Start is called before the first frame update
    void Start()
    {
        gasCollider = GetComponentInChildren<BoxCollider>();
        gasRenderer = GetComponentInChildren<MeshRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        startTimer += Time.deltaTime;

        if (startTimer >= gasTimer)
        {
            gasCollider.enabled = false;
            gasRenderer.enabled = false;
        }

        if (startTimer >= gasTimer * 2)
        {
            gasCollider.enabled = true;
            gasRenderer.enabled = true;
            startTimer = 0;
        }

    }
}
