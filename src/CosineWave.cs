/*
 * Moves the object smoothly back and forth between positionA and positionB.
 */
using UnityEngine;

public class CosineWave : MonoBehaviour
{
    public Vector3 positionA;
    public Vector3 positionB;
    public float frequency = 1.0f; // Cycles per second
    private float elapsedTime;

    public void Update()
    {
        elapsedTime += Time.deltaTime;
        float cosinus = Mathf.Cos(2.0f * Mathf.PI * frequency * elapsedTime);
        // (1 - cos)/2 runs from 0 to 1 and back. At t = 0 the object sits on positionA, and with
        // frequency 1 it reaches positionB at 0.5 s.
        transform.position = positionA + (positionB - positionA) * 0.5f * (1.0f - cosinus);
    }
}
