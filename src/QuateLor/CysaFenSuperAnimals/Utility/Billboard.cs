/*
 * Every frame turns this object so its forward axis points at the main camera, keeping world up as
 * its up direction.
 */
namespace QuateLor.CysaFenSuperAnimals.Utility
{
    using UnityEngine;

    public class Billboard : MonoBehaviour
    {
        private void Update()
        {
            this.transform.LookAt(Camera.main.transform.position, Vector3.up);
        }
    }
}
