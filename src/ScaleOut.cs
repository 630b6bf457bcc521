/*
 * When enabled, eases the local scale from StartScale to FinishScale over time seconds, one step
 * per fixed update, then sets FinishScale exactly. The existing scale is ignored, since the first
 * step writes StartScale.
 */
using System.Collections;
using System.Collections.Generic;
using SeaMonsterEngine.Animation;
using UnityEngine;

public class ScaleOut : MonoBehaviour {
    
    public EasingType EasingType;

    public Vector3 StartScale = Vector3.one * 0.5f;
    public Vector3 FinishScale = Vector3.one;

    /// <summary>
    /// A time of 0 or less skips the loop and jumps straight to FinishScale.
    /// </summary>
    public float time = 1.0f;

    private void Awake() {   }

    private void OnEnable() {

        StartCoroutine( FadeOutRoutine() );

    }

    private IEnumerator FadeOutRoutine() {

        float deltaTime = 0f;
        Vector3 scale = this.transform.localScale;

        this.transform.localScale = scale;

        while ( deltaTime < time ) {

            float percentage = deltaTime / time;

            scale = Easing.Ease( StartScale, FinishScale, percentage, EasingType );

            this.transform.localScale = scale;

            yield return new WaitForFixedUpdate();
            deltaTime += Time.fixedDeltaTime;
        };

        this.transform.localScale = FinishScale;
    }
}
