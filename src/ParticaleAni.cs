/*
 * Keeps a particle system animating while the game is paused. When time scale is zero it steps the
 * system by hand with real elapsed time. Otherwise it just makes sure the system is playing.
 */
using UnityEngine;

public class ParticaleAni : MonoBehaviour {
	private ParticleSystem _particle;
	private double _lastTime;
	void Awake()
	{
		_particle = GetComponent<ParticleSystem>();
	}
	// Use this for initialization
	void Start () {
		_lastTime = Time.realtimeSinceStartup;
	}
	
	void OnEnable()
	{
		_lastTime = Time.realtimeSinceStartup;
	}
	// Update is called once per frame
	void Update () {
		if(Time.timeScale == 0)
		{
			// Real time is used because scaled time stands still at zero scale; _lastTime is reset
			// every frame, so delta covers only the last frame.
			float delta = Time.realtimeSinceStartup - (float)_lastTime;
			_particle.Simulate(delta,true,false);
			_lastTime = Time.realtimeSinceStartup;
		}
		else
		{
			_lastTime = Time.realtimeSinceStartup;
			if(!_particle.isPlaying)
			{
				_particle.Play();
			}
		}
	}
}
