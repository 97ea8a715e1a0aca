using UnityEngine;

public class MeshCombine : MonoBehaviour {
	
	void Start() {
		// find the attached MeshFilters
		MeshFilter[] filters = GetComponentsInChildren<MeshFilter>();
		
		CombineInstance[] combine = new CombineInstance[filters.Length];
		
		// get original material
		Material myMaterial = renderer.material; 
		
		// save my transform and my rotation and set it to zero
		Vector3 originalPosition = transform.position;
		Quaternion originalRotation = transform.rotation;
		
		// The parent is moved to the origin because the child matrices are in world space;
		// otherwise the combined mesh would be offset by the parent's transform.
		transform.position = Vector3.zero;
		transform.rotation = Quaternion.identity;
		
		for (int i = 0; i < filters.Length; i++) {
			MeshFilter filter = filters[i];
			
			// Skipped entries stay default in the combine array.
			if(filter.gameObject.name !="Moveable" && !filter.gameObject.name.Contains("V")) {
				combine[i].mesh = filter.mesh;
				combine[i].transform = filter.transform.localToWorldMatrix;
				filter.renderer.enabled = false;
			}
		}
		transform.GetComponent<MeshFilter>().mesh = new Mesh();
		transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
		
		// set again the properties MeshFilter
		transform.GetComponent<MeshFilter>().renderer.enabled = true;
		transform.GetComponent<MeshRenderer>().material = myMaterial;
		transform.position = originalPosition;
		transform.rotation = originalRotation;
		// see the object (mesh and collider components)
		transform.gameObject.active = true;
		
	}
	
	void Update () {
	}
}
