/*
 * Blows up a clicked object. A press whose ray hits this object on layer 8 pushes every rigidbody
 * within radius outward from its position, then destroys the object.
 */
using UnityEngine;

public class TntExplode : MonoBehaviour
{
    public float radius = 5.0F;
    public float power = 10.0F;
    RaycastHit hitt = new RaycastHit();

    // Use this for initialization
    void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            Camera mCamera = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
            if (mCamera != null)
            {
                Ray ray = mCamera.ScreenPointToRay(Input.mousePosition);
                Physics.Raycast(ray, out hitt, Mathf.Infinity, 1 << 8);

                if (null != hitt.transform && hitt.transform.gameObject == this.gameObject)
                {
                    Vector3 explosionPos = transform.position;
                    // Gathers all colliders overlapping the sphere; those without a rigidbody are
                    // skipped below.
                    Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
                    foreach (Collider hit in colliders)
                    {
                        if (hit.rigidbody)
                            hit.rigidbody.AddExplosionForce(power, explosionPos, radius, 3.0F);
                    }
                    // hitt was matched to this object, so this destroys the TNT itself after the
                    // forces are applied.
                    Object.DestroyObject(hitt.transform.gameObject);
                }
            }
        }
	}
}
