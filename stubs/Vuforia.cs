// Stand-in for the Vuforia camera tracker. Image targets are TrackableBehaviour objects in the
// scene; the host sets their status (the camera sees a target or loses it). StateManager lists
// all targets and the active ones (DETECTED, TRACKED, EXTENDED_TRACKED). A camera that can't be
// opened is reported, as INIT_NO_CAMERA_ACCESS, to each initialisation-error callback registered.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Vuforia
{
    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status
        {
            NOT_FOUND,
            DETECTED,
            TRACKED,
            EXTENDED_TRACKED
        }

        [SerializeField] private string m_TrackableName;

        public string TrackableName
        {
            get { return m_TrackableName; }
            set { m_TrackableName = value; }
        }

        public Status CurrentStatus { get; set; }
    }

    public class StateManager
    {
        public IEnumerable<TrackableBehaviour> GetTrackableBehaviours()
        {
            return Engine.SceneObjects().Where(go => go.activeInHierarchy)
                .Select(go => go.GetComponent<TrackableBehaviour>()).Where(t => t != null).ToList();
        }

        public IEnumerable<TrackableBehaviour> GetActiveTrackableBehaviours()
        {
            return GetTrackableBehaviours().Where(t => t.CurrentStatus != TrackableBehaviour.Status.NOT_FOUND).ToList();
        }
    }

    public class TrackerManager
    {
        public static readonly TrackerManager Instance = new TrackerManager();
        private readonly StateManager _stateManager = new StateManager();

        public StateManager GetStateManager() { return _stateManager; }
    }

    public static class VuforiaUnity
    {
        public enum InitError
        {
            INIT_SUCCESS,
            INIT_ERROR,
            INIT_NO_CAMERA_ACCESS
        }
    }

    public class VuforiaARController
    {
        public static readonly VuforiaARController Instance = new VuforiaARController();

        /// <summary>Stand-in only: whether the phone's camera can be opened.</summary>
        public bool CameraAvailable = true;

        public void RegisterVuforiaInitErrorCallback(Action<VuforiaUnity.InitError> callback)
        {
            if (!CameraAvailable)
            {
                callback(VuforiaUnity.InitError.INIT_NO_CAMERA_ACCESS);
            }
        }
    }
}
