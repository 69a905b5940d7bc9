using UnityEngine;

public class DebugCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

     /// <summary>
     /// Logs, draws each contact normal for one frame, then destroys this object on first contact.
     /// </summary>
     void OnCollisionEnter(Collision collision) 
     {
         Debug.Log("Cubo colisiona!!");
         foreach (ContactPoint contact in collision.contacts) 
         {
             Debug.DrawRay(contact.point, contact.normal, Color.white);
         }
         Destroy(gameObject);

     }

}
