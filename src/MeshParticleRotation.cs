/*
 * Each frame copies the object's Y rotation, in radians, into the particle system's start
 * rotation, so newly emitted particles follow its yaw.
 */
using UnityEngine;

public class MeshParticleRotation : MonoBehaviour 
{
    private ParticleSystem ParticleMesh;

    void Start()
    {
        ParticleMesh = transform.GetComponent<ParticleSystem>();
    }

    void Update()
    {
        if (null != ParticleMesh)
        {
            ParticleMesh.startRotation = transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
        }
    }
}
