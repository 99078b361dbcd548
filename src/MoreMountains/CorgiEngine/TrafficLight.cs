/*
 * Manages a pool of hazards cloned from AttackObject. Normally there is one inactive clone per
 * BoxCollider2D on this object. Each player trigger entry activates the first inactive clone 2
 * units above the player, and OnlyOne limits that to once until Initialization. In Roof mode five
 * clones are pooled, and every RoofTime seconds the first inactive one drops from this position as
 * a dynamic body.
 */
using UnityEngine;
using System.Collections.Generic;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	public class TrafficLight : MonoBehaviour
	{
		public GameObject AttackObject;
		public bool AttackObjectHide = false;
		/// <summary>
		/// Start forces AttackObjectHide off when this is set, but Roof mode forces it back on.
		/// </summary>
		public bool AttackObjectToPlatform = false;

		public bool OnlyOne = false;
		public bool Roof;
		public float RoofTime = 0;
		public float RoofKillerHideTime = 0;
		private bool _OnlyOne = false;
		/// <summary>
		/// Holds the interval, while RoofTime itself is used as the running countdown.
		/// </summary>
		private float _RoofTime = 0;


		private List<GameObject> AttackObjectList = new List<GameObject>();
		private List<BoxCollider2D> Collider2D = new List<BoxCollider2D>();

		private Collider2D coll = null;
		private int i = 0;

		// Use this for initialization
		void Start()
		{
			coll = null;

			if (AttackObjectToPlatform)
			{
				AttackObjectHide = false;
			}


			if (Roof)
			{
				_RoofTime = RoofTime;
				OnlyOne = false;
				AttackObjectHide = true;
				for (i = 0; i < 5; i++)
				{
					GameObject obj = Instantiate(AttackObject, transform.position, Quaternion.identity);
					obj.SetActive(false);
					AttackObjectList.Add(obj);
				}
			}
			else
			{
				Collider2D.AddRange(GetComponents<BoxCollider2D>());



				for (i = 0; i < Collider2D.Count; i++)
				{
					GameObject obj = Instantiate(AttackObject, transform.position, Quaternion.identity);
					obj.SetActive(false);
					AttackObjectList.Add(obj);

					// Clones need KillPlayerOnTouch. Hiding is turned off on them unless
					// AttackObjectHide is set.
					if (!AttackObjectHide)
					{
						obj.GetComponent<KillPlayerOnTouch>().HideObject = false;
					}
				}
			}
		}

		// Update is called once per frame
		void Update()
		{
			if (Roof)
			{

				RoofTime -= Time.deltaTime;
				if (RoofTime < 0)
				{
					RoofTime = _RoofTime;


					// If all five clones are active, nothing drops this interval.
					for (i = 0; i < AttackObjectList.Count; i++)
					{
						if (!AttackObjectList[i].activeSelf)
						{
							AttackObjectList[i].transform.position = transform.position;
							AttackObjectList[i].SetActive(true);
							AttackObjectList[i].GetComponent<KillPlayerOnTouch>().HideObject = true;
							AttackObjectList[i].GetComponent<KillPlayerOnTouch>().HideObjectTime = RoofKillerHideTime;
							AttackObjectList[i].GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
							break;
						}

					}
				}

			}
		}

		/// <summary>
		/// Clears the OnlyOne latch and, outside Roof mode, returns every clone to the pool.
		/// </summary>
		public void Initialization()
		{
			if (OnlyOne)
			{
				_OnlyOne = false;
			}


			if (!Roof)
			{

				for (i = 0; i < AttackObjectList.Count; i++)
				{
					AttackObjectList[i].SetActive(false);
				}
			}
		}


		void OnTriggerEnter2D(Collider2D collision)
		{

			if (collision == null) return;

			if (Roof)
			{
				return;
			}


			if (collision.gameObject.tag == "Player")
			{
				coll = collision;
				if (OnlyOne && _OnlyOne)
				{
					return;
				}



				AttackOn(coll);

				// After the first attack, OnlyOne triggers are ignored until Initialization.
				_OnlyOne = true;
			}




		}

		void AttackOn(Collider2D collision)
		{

			Vector2 vec = new Vector2(collision.gameObject.transform.position.x, collision.gameObject.transform.position.y + 2);

			// If no clone is inactive, the trigger entry does nothing.
			for (i = 0; i < AttackObjectList.Count; i++)
			{
				if (!AttackObjectList[i].activeSelf)
				{
					AttackObjectList[i].transform.position = vec;
					AttackObjectList[i].SetActive(true);
					return;
				}

			}
		}


	}
}
