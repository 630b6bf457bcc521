/*
 * Declares an empty MonoBehaviour with no fields or methods of its own.
 */
using UnityEngine;

namespace QuateLor.CysaFenSuperAnimals.Photo
{
    public class CameraDisabledScreenController : MonoBehaviour
    {
    }
}
