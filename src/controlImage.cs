/*
 * Enlarges a tapped picture to initGame's maximum scale and shrinks it back on a second tap, one
 * picture at a time. initGame's image-touched id works as a shared lock: 0 means free, and only
 * the picture whose instance id is stored may shrink and release it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class controlImage : MonoBehaviour {
	//Image start creixent
	private bool creciendo;
	//Image stopped
	private bool parado;
	//Velocitat creixment imatges
	private float velocitat = 0.2f;
	//Scale image
	private float escala;
	//Scale image max
	private float maxEscala; 
	//Scale image min
	private float minEscala; 
	//Reset last order to the image
	private int oldOrder;
	//Game controller
	private initGame controlGame;

	// Use this for initialization
	void Start () {
		//Origional sorting order
		oldOrder = this.GetComponent<SpriteRenderer>().sortingOrder;
		//Primer no creix
		creciendo=false;//Image a punt per creixer
		parado=true;//Cap altra image esta creixent ni decreixent
		escala = this.transform.localScale.x; 
		controlGame= GameObject.Find("Controller").GetComponent<initGame>(); 

	}
	
	// Update is called once per frame
	void Update () {
		// Read every frame, so limits changed in initGame take effect during an animation.
		minEscala=controlGame.getMinEscala();
		maxEscala = controlGame.getMaxEscala();
		if (!parado) {
			if (creciendo) {
				// Scale moves by 0.2 per frame, so the animation speed follows the frame rate.
				escala+= velocitat;
				this.transform.localScale= new Vector3(escala,escala,0);
				if (escala > maxEscala) {
					this.transform.localScale= new Vector3(maxEscala,maxEscala,0);
					parado=true;
				}
				else{
					parado=false;
				}
			} else {
				escala-= velocitat;
				this.transform.localScale= new Vector3(escala,escala,0);
				if (escala < minEscala) {
					this.transform.localScale= new Vector3(minEscala,minEscala,0);
					parado=true;
					//reset parent sorting order
					GetComponent<SpriteRenderer>().sortingOrder = oldOrder;

					//reset child sorting order
					transform.Find("image").GetComponent<SpriteRenderer>().sortingOrder = 0;
				}
				else{
					parado=false;
				}
			}
		}
	}

	private void OnMouseDown()
	{
		if (!EventSystem.current.IsPointerOverGameObject () &&
			    Input.GetMouseButtonDown (0) && parado) {
			if (!creciendo) {
				if (controlGame.getImageTouched () == 0) {
					creciendo = true;
					if(creciendo){
						//Just touched - maximize sorting order - other items less
						GetComponent<SpriteRenderer>().sortingOrder=3;
						transform.Find("image").GetComponent<SpriteRenderer>().sortingOrder = 2;
					}
					parado = false;
					controlGame.setImageTouched (this.GetInstanceID ());
				}
			} else {
				if (controlGame.getImageTouched () == this.GetInstanceID ()) {
					creciendo = false;
					parado = false;
					controlGame.setImageTouched (0);
				}
			}
		}
	}
}
