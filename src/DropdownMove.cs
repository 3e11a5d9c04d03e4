/*
 * Launches a spawned drop with a random physics impulse and, once it stops moving after a
 * collision, removes its Rigidbody and switches it to the spinning idle state through
 * DropDownItemAttribute.SetRotation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class DropdownMove : MonoBehaviour
{
        public float m_stayY = 0.18f;
        void Start ()
        {
        }
		public void StartRotation(){
			this.GetComponent<BoxCollider>().size = new Vector3(1.5f,1.0f,1.5f);
			this.GetComponent<DropDownItemAttribute>().SetRotation();
		}
        public void AddForce ()
        {
                gameObject.AddComponent<Rigidbody> ();
                // Ranges come from the GenerateDropDown two parents up, so the item must sit under
                // a child of that object.
                GenerateDropDown parent = transform.parent.parent.GetComponent<GenerateDropDown> ();
                Vector3 v3 = new Vector3 (Random.Range(parent.m_rangeBegin.x,parent.m_rangeEnd.x),
							 Random.Range(parent.m_rangeBegin.y,parent.m_rangeEnd.y),
							 Random.Range(parent.m_rangeBegin.z,parent.m_rangeEnd.z));
                // The int Random.Range excludes its maximum, so the defaults give forces from 350
                // to 699.
                GetComponent<Rigidbody>().AddForce(v3.normalized * Random.Range(parent.m_rangeForceBegin,parent.m_rangeForceEnd));
        }

		void OnCollisionEnter(Collision collision)
		{
			GetComponent<TrailRenderer>().enabled = false;
			// Stopping by name keeps a single settle check running per item.
			StopCoroutine("StopRoutine");
			StartCoroutine("StopRoutine",transform.localPosition.y);
		}

		IEnumerator StopRoutine(float y)
		{
			yield return new WaitForFixedUpdate();
			yield return new WaitForFixedUpdate();
			yield return new WaitForFixedUpdate();
			// Settled means no height change across three fixed steps.
			if(Mathf.Abs(y-transform.localPosition.y)<0.0001f){ 
				DestroyImmediate(GetComponent<Rigidbody>(),true);
				StartRotation();
			}else
			if(transform.localPosition.y <-10){
				Debug.Log("y is less -10!");
				// This branch schedules no further check; only the next collision restarts it.
				transform.localPosition = new Vector3(transform.localPosition.x,m_stayY+1f,transform.localPosition.z);
			}else  StartCoroutine("StopRoutine",transform.localPosition.y);
		}

}
