using UnityEngine;

namespace Spine {
/// <summary>
/// Base of the project's behaviours. Each accessor fetches its component on first use, so another
/// object's accessors work before that object wakes.
/// </summary>
public class BaseClass : MonoBehaviour {

	private Transform _tc;
	private GameObject _gc;
	private ParticleSystem _pc;
	private TextMesh _txt;
	private Renderer _rc;
	private ColorFollower _cf;
	private Camera _mc;

	public Transform tc { get { if (_tc == null) { _tc = transform; } return _tc; } }
	public GameObject gc { get { if (_gc == null) { _gc = gameObject; } return _gc; } }
	public ParticleSystem pc { get { if (_pc == null) { _pc = GetComponent<ParticleSystem>(); } return _pc; } }
	public TextMesh txt { get { if (_txt == null) { _txt = GetComponent<TextMesh>(); } return _txt; } }
	public Renderer rc { get { if (_rc == null) { _rc = GetComponent<Renderer>(); } return _rc; } }
	public ColorFollower cf { get { if (_cf == null) { _cf = GetComponent<ColorFollower>(); } return _cf; } }
	public Camera mc { get { if (_mc == null) { _mc = Camera.main; } return _mc; } }
	public Transform mct { get { return mc.transform; } }
}
}
