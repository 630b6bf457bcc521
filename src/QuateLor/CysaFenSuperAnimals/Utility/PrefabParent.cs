/*
 * Creates a child object on demand from a prefab loaded by Resources path and removes it again;
 * IsActive reports whether Show was called more recently than Dismiss.
 */
using UnityEngine;

namespace QuateLor.CysaFenSuperAnimals.Utility
{
    public class PrefabParent : MonoBehaviour
    {
        [SerializeField]
        private string m_PrefabResourcePath;

        private GameObject _prefabInstance;

        public bool IsActive
        {
            get;
            private set;
        }

        public void Show()
        {
            IsActive = true;

            var prefab = Resources.Load<GameObject>(this.m_PrefabResourcePath);
            this._prefabInstance = Instantiate(prefab);

            // Copy the scale, because SetParent doesn't seem to preserve it and we can't do it per-frame
            var scale = this._prefabInstance.transform.localScale;
            this._prefabInstance.transform.SetParent(this.transform);
            // SetParent keeps the world transform by default, so the local scale is recomputed
            // against the parent; restoring the prefab's own value makes the instance scale with
            // its new parent.
            this._prefabInstance.transform.localScale = scale;
        }

        public void Dismiss()
        {
            Destroy(this._prefabInstance);
            // Lets Unity free the loaded prefab asset once nothing references it.
            Resources.UnloadUnusedAssets();
            IsActive = false;
        }
    }
}
