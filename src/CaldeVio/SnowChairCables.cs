using UnityEngine;

namespace CaldeVio
{	
	public class SnowChairCables: MonoBehaviour {

		public GameObject[] positions; //from corners database
		//next 2 params could be calculated dinamically
		public float chairOffsetX; //distance between center and each side of chair, vertical
		public float chairOffsetY; //distance between center and up, horizontal
		public float m_cableWidth = 0.1f;
		public Material m_cableMaterial;

		protected LineRenderer m_cable;
		
		// Use this for initialization
		void Start ()
		{ 
			
			m_cable = gameObject.AddComponent<LineRenderer>();
			// Two vertices per pole: one side goes out in order and the other returns in reverse,
			// closing the cable loop.
			m_cable.SetVertexCount(positions.Length * 2);
			m_cable.SetColors(Color.black, Color.black);
			m_cable.SetWidth(m_cableWidth, m_cableWidth);
			
			m_cable.material = m_cableMaterial;

			
			Vector3 pospole = Vector3.zero;
			Vector3 negpole = Vector3.zero;
			
			for (int i = 0; i < positions.Length; i++)
			{
				pospole = positions[i].transform.position;
				negpole = positions[i].transform.position;

				pospole.x += chairOffsetX;
				pospole.y += chairOffsetY;

				negpole.x -= chairOffsetX;
				negpole.y += chairOffsetY;

				m_cable.SetPosition(i, pospole);
				// With 3 poles, i = 0 writes the last vertex (5) and i = 2 writes vertex 3.
				m_cable.SetPosition(positions.Length * 2 - i - 1, negpole);

				
			}
		}
		
	}
}
