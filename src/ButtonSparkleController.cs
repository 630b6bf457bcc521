/*
 * Fires the Animator's "Sparkle" trigger every four seconds while the value from the Init delegate
 * is nonzero. A zero value resets the countdown, and nothing happens until Init is called.
 */
using System;
using UnityEngine;

public class ButtonSparkleController : MonoBehaviour
{
    #region Fields
    private Animator _animator;

    private float _timer;

    private Func<int> _getValueMethod;
    #endregion
    #region  Methods

    public void Init(Func<int> getValueMethod)
    {
        this._getValueMethod = getValueMethod;

    }

    // Use this for initialization
    void Start ()
	{
	    _animator = GetComponent<Animator>();

        _timer = 0f;
	}
	
	// Update is called once per frame
	void Update ()
	{
	    if (_getValueMethod == null)
	    {
	        return;
	    }

	    int value = _getValueMethod();

	    if (value == 0)
	    {
	        _timer = 0f;
	        return;
	    }

	    _timer += Time.deltaTime;

	    // Example: at 60 frames per second the trigger fires after about 240 consecutive nonzero
	    // frames.
	    if (_timer >= 4f)
	    {
	        _animator.SetTrigger("Sparkle");

	        _timer = 0f;
	    }
	}
    #endregion
}
