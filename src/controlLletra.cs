/*
 * A letter tile moves between its pool spot and the first free solution slot on each left click,
 * and works through the Controller's initGame. Going up, it takes a slot from
 * getFirstEmptySolutionPlace, stores its letter there and records its old spot as a free letter
 * place. It then asks verificarSiCorrecte whether the word is finished. Going down, it takes the
 * first free letter place and frees the slot it held. Its state is abaix (which side it is on)
 * plus ordre (which slot it holds).
 */
using UnityEngine;

public class controlLletra : MonoBehaviour {

    /// <summary>
    /// True means the tile sits in the pool; a bool starts false, so setPosicio(true) must run
    /// before the first click or that click takes the remove branch.
    /// </summary>
    private bool abaix;
    private char lletra;
    /// <summary>
    /// Set from the slot taken when going up, then passed to EmptySolutionPlace on the way down so
    /// that same slot is freed.
    /// </summary>
    private int ordre;
    private GameObject controlGame;
    public AudioClip put;
    public AudioClip remove;
    private AudioSource aSource;

    // Use this for initialization
    void Start () {
        
        controlGame = GameObject.Find("Controller");
        aSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void FixedUpdate() {

    }

    void OnMouseDown()
    {

        if (Input.GetMouseButtonDown(0))
        {
            initGame.Coordenada soluc=new initGame.Coordenada();
            initGame.Coordenada lletrac=new initGame.Coordenada();

            float nposx, nposy, nescala;
            int evaluacio;
            float lposx, lposy, lescala;

            if (abaix) //pujem
            {
                soluc = controlGame.GetComponent<initGame>().getFirstEmptySolutionPlace();
                // A null slot leaves the tile where it is and abaix unchanged, so the click has no
                // effect.
                if (soluc!=null)
                {
                    nposx = soluc.posX;
                    nposy = soluc.posY;
                    nescala = soluc.escala;
                    this.ordre = soluc.ordre;
                    Debug.Log("ORDRE COORDENADA"+ordre);
                    // The current spot and scale are captured before the move, marked with '#',
                    // and handed to AddLetterPlace so the vacated pool spot can be reused.
                    lletrac.posX = this.transform.position.x;
                    lletrac.posY = this.transform.position.y;
                    lletrac.escala = this.transform.localScale.x;
                    lletrac.lletra = '#';
                    soluc.lletra = lletra;
                    this.transform.position = new Vector2(nposx, nposy);
                    this.transform.localScale = new Vector3(nescala, nescala, 0);
                    aSource.PlayOneShot(put);
                    abaix = false;
                    controlGame.GetComponent<initGame>().setSolutionPlace(soluc);
                    controlGame.GetComponent<initGame>().AddLetterPlace(lletrac);
                    // A result of 1 calls NivellSuperat and 2 calls NivellErroni; any other value
                    // lets play go on.
                    evaluacio = controlGame.GetComponent<initGame>().verificarSiCorrecte();
                    if (evaluacio == 1)//acertat
                    {
						controlGame.GetComponent<initGame>().NivellSuperat();
                    }
                    if (evaluacio==2)
                    {
                        controlGame.GetComponent<initGame>().NivellErroni();
                    }

                }
            }
            else //baixem
            {
                // Unlike the up branch, the target place is taken from initGame and then passed to
                // DeleteLetterPlace once the tile occupies it.
                lletrac = controlGame.GetComponent<initGame>().getFirstEmptyLetterPlace();
                lposx = lletrac.posX;
                lposy = lletrac.posY;
                lescala = lletrac.escala;
                this.transform.position = new Vector2(lposx, lposy);
                this.transform.localScale = new Vector3(lescala, lescala, 0);
                aSource.PlayOneShot(remove);
                abaix = true;
                controlGame.GetComponent<initGame>().DeleteLetterPlace(lletrac);
                controlGame.GetComponent<initGame>().EmptySolutionPlace(ordre);
            }
        }
    }

    public void setLletra(char inLletra)
    {
        lletra = inLletra;
    }
    public char getLletra()
    {
        return lletra;
    }
    public void setOrdre(int inOrdre)
    {
        ordre = inOrdre;
    }
    public int getOrdre()
    {
        return ordre;
    }
    public void setPosicio(bool inPosicio)
    {
        abaix = inPosicio;
    }
    public bool getPosicio()
    {
        return abaix;
    }
}
