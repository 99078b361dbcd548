/*
 * Spawns portals on a timer. After Delay seconds it creates a Potal child 10.1 units above, points
 * its Teleporter at a random Goal, and rotates this object to a random angle, which carries the
 * child with it. When the next countdown ends, the portal's two particle systems shrink over one
 * second. The portal is then destroyed, the rotation resets, and a new portal spawns on a
 * following frame.
 */
using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	public class SunPotalRespwan : MonoBehaviour
	{
		public GameObject Potal;
		public Teleporter[] Goal;
		public float Delay;
		public int MaxAngle;
		public int MinAngle;
		
		public float _Delay;
		private GameObject _Potal;
		private bool Action = true;
		/// <summary>
		/// Serves as both the one-second shrink timer and the particle start size, going from 1 to
		/// 0. The second system uses 0.6 times this value.
		/// </summary>
		private float instanceTime = 1;
		private bool PotalInstance;
		private ParticleSystem[] EffectParticleSystem = new ParticleSystem[4];



		// Use this for initialization
		void Start()
		{
			_Delay = Delay;
		}

		// Update is called once per frame
		void Update()
		{
			if (!Action) return;

			_Delay -= Time.deltaTime;

			if (_Delay < 0)
			{

				if (PotalInstance)
				{
					instanceTime -= Time.deltaTime;
					if (instanceTime < 0)
					{
						instanceTime = 1;
						Destroy(_Potal);
						PotalInstance = false;
						transform.eulerAngles = new Vector3(0, 0, 0);
					}

					if (_Potal != null)
					{
						ParticleSystem element1 = _Potal.transform.Find("portal").GetComponent<ParticleSystem>();
						ParticleSystem.MainModule _main = element1.main;
						_main.startSize = instanceTime;


						ParticleSystem element2 = _Potal.transform.Find("portal (2)").GetComponent<ParticleSystem>();
						ParticleSystem.MainModule _main2 = element2.main;
						_main2.startSize = instanceTime * 0.6f;
					}


				}
				else
				{
					if (_Potal == null)
					{
						_Potal = Instantiate(Potal, new Vector3(transform.position.x, transform.position.y + 10.1f, 0), Quaternion.identity);
						_Potal.transform.parent = transform;
						// Random.Range with int arguments excludes the maximum, so the index stays
						// within Goal, which must be non-empty. The angle falls in [MinAngle,
						// MaxAngle).
						int goalIndex = Random.Range(0, Goal.Length);
						_Potal.GetComponent<Teleporter>().Destination = Goal[goalIndex];
						int angle = Random.Range(MinAngle, MaxAngle);
						transform.eulerAngles = new Vector3(0, 0, angle);
						_Delay = Delay;
						PotalInstance = true;
					}
				}


			}

		}

		void OnTriggerEnter2D(Collider2D collision)
		{
			if (collision == null) return;

			if (collision.tag == "Player")
			{
				Action = true;
			}
		}
	}
}
