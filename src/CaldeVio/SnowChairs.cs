using UnityEngine;
using System;

namespace CaldeVio
{
	public class SnowChairs: MonoBehaviour {

		public GameObject[] m_targetPositions; //from corners database
		public GameObject m_snowChair; //prefab
		//next 2 params could be calculated dinamically
		public float m_chairOffsetX = 1 ; //distance between center and each side of chair, vertical
		public float m_chairOffsetY = 1; //distance between center and up, horizontal
		public float m_cycleTime = 4.0f; // time for a full cycle (from one corner to another)
		public float m_TotalTime = 300f;
		// For slanted chairs {
		public float rotationX;
		public float rotationY;
		public float rotationZ;
		public float localOffsetX;
		public float localOffsetY;
		// }


		
		protected GameObject[] m_chairs;
		protected float mTimeLeft;
		protected int mFinishedCount;   //control number of iTweens completed (1 per chair)

		protected float distanciaTotalTelesilla;
		
		// Use this for initialization
		void Start ()
		{ 
			//instantiate prefabs
			m_chairs = new GameObject[( m_targetPositions.Length -1) *2]; //prefab, 2 per pillar!!
			GameObject chair = null;
			
			for (int i = 0; i < m_targetPositions.Length -1; i++)
			{
				//Create 1st (left) chair
				chair = UnityEngine.Object.Instantiate(m_snowChair) as GameObject;
				chair.transform.parent = m_targetPositions[i].transform; //parent corner
				chair.transform.localPosition = new Vector3(m_chairOffsetX, m_chairOffsetY, 0);
				m_chairs[2 *i] = chair;
				//Create 2nd (right) chair
				chair = UnityEngine.Object.Instantiate(m_snowChair,new Vector3(-m_chairOffsetX, m_chairOffsetY, 0), Quaternion.identity) as GameObject;
				chair.transform.parent = m_targetPositions[i+1].transform; //parent corner 
				chair.transform.localPosition = new Vector3(-m_chairOffsetX, m_chairOffsetY, 0);
				m_chairs[2 *i+1] = chair;

				}
			
			// Every cycle lasts m_cycleTime seconds.
			mTimeLeft = m_cycleTime;
			
			//iTween to positions
			BeginMovement();
		}

		private void BeginMovement(){
			Vector3 posNext;
			Vector3 posPrevious;

			
			Vector3 avance;
			
			for (int i = 0; i < m_targetPositions.Length -1; i++)
			{
				
					posNext = m_targetPositions[i+1].transform.position;
					posPrevious = m_targetPositions[i].transform.position;
				
					posNext.x += m_chairOffsetX;
					posNext.y += m_chairOffsetY + localOffsetY;
					
					posPrevious.x -= m_chairOffsetX;
					posPrevious.y += m_chairOffsetY + localOffsetY;

					// The heading uses the pole position rather than posPrevious so the vertical
					// offsets don't tilt it.
					avance = posNext - m_targetPositions[i].transform.position 
						- new Vector3(m_chairOffsetX,0,0); //Don't use posPrevious

					// Flattened to the horizontal plane so chairs face along the span without
					// pitching.
					Vector3 proyX =  new Vector3(avance.x, 0, avance.z);
				
					m_chairs[2 *i].transform.forward = proyX.normalized;
					// The return-side chair faces the opposite way.
					m_chairs[2 *i+1].transform.forward = -proyX.normalized;


					//This is to rotate the hanging chairs
					if(rotationX != 0 || rotationY != 0 || rotationZ != 0)
					{
						Vector3 rotation = m_chairs[2 * i].transform.localEulerAngles;
						rotation += new Vector3(rotationX, rotationY, rotationZ);
						m_chairs[2 * i].transform.localRotation = Quaternion.Euler(rotation);
						m_chairs[2 * i].transform.localPosition += new Vector3(localOffsetX, localOffsetY, 0);
						

						rotation = m_chairs[2 * i + 1].transform.localEulerAngles;
						rotation += new Vector3(rotationX, rotationY, rotationZ);
						m_chairs[2 * i + 1].transform.localRotation = Quaternion.Euler(rotation);
						m_chairs[2 * i + 1].transform.localPosition += new Vector3(-localOffsetX, localOffsetY, 0);
					}
				
				iTween.MoveTo(m_chairs[2 *i], iTween.Hash(
					"position" , posNext,
					"time", mTimeLeft,
					"loopType", "loop",
					"easetype","linear",
					"oncompletetarget", gameObject,
					"oncomplete", "MoveComplete"));

				iTween.MoveTo(m_chairs[2 *i+1], iTween.Hash(
					"position" , posPrevious,
					"time", mTimeLeft,
					"loopType", "loop",
					"easetype","linear",
					"oncompletetarget", gameObject,
					"oncomplete", "MoveComplete"));
				
			}
			
			
		}

		//iTween doesn't provide a "MoveToLoop" method
		private void MoveComplete(){
			// Restarts the cycle only when every chair has reported, keeping all chairs in step.
			mFinishedCount++;
			
			//if iTween of all chairs have finished, repeat movement
			if (mFinishedCount == m_chairs.Length){
				// The counter is not reset here, so this equality holds for one pass only.
				BeginMovement();
			}
		}
	}
}
