using UnityEngine;

/// <summary>
/// 抖动脚本.
/// </summary>
[RequireComponent(typeof(Camera))]
public class CameraShaker : MonoBehaviour {

    /// <summary>
    /// The m_old position.
    /// </summary>
    private Vector3 m_oldPosition;
    /// <summary>
    /// The m_old angle.
    /// </summary>
    private Vector3 m_oldAngle;
    /// <summary>
    /// The m_old rotation.
    /// </summary>
    private Quaternion m_oldRotation;

    /// <summary>
    /// The m_is shaker.
    /// </summary>
    [SerializeField]
    private bool m_isShaker;

    /// <summary>
    /// The m_timer.
    /// </summary>
    [SerializeField]
    private float m_timer = 1f;
    /// <summary>
    /// The m_force.
    /// </summary>
    [SerializeField]
    private float m_force = 0.6f;
    /// <summary>
    /// The m_rate.
    /// </summary>
    [SerializeField]
    private float m_rate = 1f;

    /// <summary>
    /// Raises the enable event.
    /// </summary>
    private void OnEnable() {
        // Captures the rest pose, so a shake started from the serialized flag returns to it.
        _init();
    }

    /// <summary>
    /// Ons the shaker.
    /// </summary>
    /// <param name="_timer">Timer.</param>
    /// <param name="_force">Force.</param>
    /// <param name="_rate">Rate.</param>
    public void onShaker(float _timer,float _force,float _rate){
		// Captures the current local pose as the rest pose; called mid-shake, it keeps the
		// rest pose already captured.
		if (!m_isShaker) {
			_init();
		}
		m_force = _force;
		m_timer = _timer;
		m_rate = _rate;
		m_isShaker = true;
	}

    /// <summary>
    /// Update this instance.
    /// </summary>
    private void Update() {
        if (m_isShaker) {
            if (m_timer>0f) {
                // Offsets of up to m_force units of position and m_force degrees of rotation,
                // redrawn every frame.
                this.transform.localPosition = (m_oldPosition + (Random.insideUnitSphere * m_force));
                this.transform.localRotation = Quaternion.Euler((m_oldAngle + (Random.insideUnitSphere * m_force)));
                // The shake lasts m_timer / m_rate seconds; example: timer 1 and rate 2 give half
                // a second.
                m_timer -= Time.deltaTime * m_rate;
            } else {
                // Restores the pose captured by the last _init.
                onReset();
                m_isShaker = false;
            }
        }
    }

    /// <summary>
    /// Ons the reset.
    /// </summary>
    public void onReset() {
        this.transform.localPosition = m_oldPosition;
        this.transform.localRotation = m_oldRotation;
    }

    /// <summary>
    /// Init this instance.
    /// </summary>
    private void _init() {
        m_oldPosition = this.transform.localPosition;
         m_oldRotation = this.transform.localRotation;
        m_oldAngle = this.transform.localEulerAngles;
    }
}
