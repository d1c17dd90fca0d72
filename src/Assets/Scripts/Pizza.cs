using UnityEngine;

[System.Serializable]
public class Pizza : MonoBehaviour {
	public bool	pineapple;
	public bool salami;
	public bool cheese;
	public bool mozzarella;
	public bool oregano;
	public bool ham;

    public float speed;
    private float drop_speed;

    private bool collided;
    private bool received;

    private bool mafioso;

    private int disappear;
    AudioSource audio1;
    AudioSource audio2;
	AudioSource audio3;
	public bool playsounds;

    public virtual void Start ()
    {
		bool t = true;
        // SET DEFAULT
        collided = false;
        received = false;
        mafioso = false;

        disappear = 100;
		
		if(playsounds == t) {
        AudioSource[] audios = this.GetComponents<AudioSource>();
        audio1 = audios[0];
        audio2 = audios[1];
        audio3 = audios[2];

        audio1.Play();
		}
    }
}
