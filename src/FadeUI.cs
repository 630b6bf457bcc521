/*
 * When enabled, eases the CanvasRenderer's alpha from AlphaFade.x to AlphaFade.y (by default 1 to
 * 0) over FadeTime, one step per fixed update, then sets the end alpha exactly; RGB stays as read
 * at the start.
 */
using SeaMonsterEngine.Animation;
using System.Collections;
using UnityEngine;

[RequireComponent( typeof( CanvasRenderer ) )]
public class FadeUI : MonoBehaviour
{
    #region Constants

    #endregion

    #region Public Variables

    public Vector2 AlphaFade = new Vector2( 1f, 0f );
    /// <summary>
    /// A FadeTime of 0 or less skips the loop and alpha jumps straight to AlphaFade.y.
    /// </summary>
    public float FadeTime = 1f;

    public EasingType EasingType;

    #endregion

    #region Private Variables

    private CanvasRenderer _canvasRenderer;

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
        _canvasRenderer = GetComponent<CanvasRenderer>();
    }

    private void OnEnable()
    {
        StartCoroutine( FadeOutRoutine() );
    }

    private IEnumerator FadeOutRoutine()
    {
        float deltaTime = 0f;
        Color startColour = _canvasRenderer.GetColor();

        while ( deltaTime < FadeTime )
        {
            float percentage = deltaTime / FadeTime;

            Color nextColour = startColour;

            nextColour.a = Easing.Ease( AlphaFade.x, AlphaFade.y, percentage, EasingType );

            _canvasRenderer.SetColor( nextColour );

            yield return new WaitForFixedUpdate();
            deltaTime += Time.fixedDeltaTime;
        };

        // The loop exits before percentage reaches 1, so the final alpha is written here.
        Color colour = startColour;

        colour.a = AlphaFade.y;

        _canvasRenderer.SetColor( colour );
    }

    #endregion
}
