using UnityEngine;
using Dortefen.PageFlow;

public class ParticleManager : SingletonBehaviour<ParticleManager> {

	[SerializeField]
	private GameObject particleParentObject;

	// Use this for initialization
	void Awake () {
	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	public GameObject CreateParticle(string prefabName, Vector3 position) {
		GameObject particle = SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObj(prefabName);
		GameObject newGameObj = InstantiateManager.Instantiate(particleParentObject, particle);
		newGameObj.transform.position = position;
		return newGameObj;
	}
}
