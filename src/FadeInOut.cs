/*
 * When enabled, fades the material alpha from AlphaFade.x to AlphaFade.y over FadeInTime, then
 * chains straight into a fade back to AlphaFade.x over FadeOutTime. Each phase steps once per
 * fixed update, eases with its chosen curve, and snaps to its exact end alpha after the loop. Only
 * alpha changes; RGB stays as read when each phase starts.
 */
using SeaMonsterEngine.Animation;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class FadeInOut : MonoBehaviour
{
    #region Constants

    #endregion

    #region Public Variables

    /// <summary>
    /// Defaults to 0, which skips the fade-in loop so alpha jumps to AlphaFade.y before the
    /// fade-out begins.
    /// </summary>
    public float FadeInTime;

    public Vector2 AlphaFade = new Vector2(0f, 1f);
    public float FadeOutTime = 1f;

    public EasingType EasingInType;
    public EasingType EasingOutType;

    #endregion

    #region Private Variables

    private Renderer _renderer;

    #endregion

    #region Events

    #endregion

    #region Delegates

    #endregion

    #region Static Methods

    #endregion

    #region Public Methods

    #endregion

    #region Private Methods

    private void Awake()
    {
        _renderer = GetComponent<Renderer>();
    }

    private void OnEnable()
    {
        StartCoroutine(FadeInRoutine());
    }

    private IEnumerator FadeInRoutine()
    {
        float deltaTime = 0f;
        Color startColour = _renderer.material.color;

        while ( deltaTime < FadeInTime )
        {
            // With FadeInTime 1 and a 0.02 s fixed step, percentage runs 0, 0.02 … 0.98 over about
            // 50 steps.
            float percentage = deltaTime / FadeInTime;

            Color nextColour = startColour;

            nextColour.a = Easing.Ease( AlphaFade.x, AlphaFade.y, percentage, EasingInType );

            _renderer.material.color = nextColour;

            yield return new WaitForFixedUpdate();
            deltaTime += Time.fixedDeltaTime;
        };

        Color colour = startColour;

        colour.a = AlphaFade.y;

        _renderer.material.color = colour;

        // The fade-out reads the colour just written, so it starts at AlphaFade.y.
        StartCoroutine( FadeOutRoutine() );
    }

    private IEnumerator FadeOutRoutine()
    {
        float deltaTime = 0f;
        Color startColour = _renderer.material.color;

        while ( deltaTime < FadeOutTime )
        {
            float percentage = deltaTime / FadeOutTime;

            Color nextColour = startColour;

            nextColour.a = Easing.Ease( AlphaFade.y, AlphaFade.x, percentage, EasingOutType );

            _renderer.material.color = nextColour;

            yield return new WaitForFixedUpdate();
            deltaTime += Time.fixedDeltaTime;
        };

        Color colour = startColour;

        colour.a = AlphaFade.x;

        _renderer.material.color = colour;
    }

    #endregion
}
