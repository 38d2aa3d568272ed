using UnityEngine;
using DG.Tweening;

public class Pai : MonoBehaviour {
	public Material mat;
	static bool show = true;
	// Use this for initialization
	void Start () {
		mat = GetComponent<Renderer >().material;
		mat.DOColor (Color.white * 0.5f,0.8f).SetLoops(-1,LoopType.Yoyo).SetEase(Ease.InOutSine);
	}

	// Update is called once per frame
	void Update () {
	
	}


	void OnDrawGizmos(){
		if (show) {
			Gizmos.color = Color.red;
			Gizmos.DrawSphere(transform.position,5);
		
		
		}
	
	}




}
