/*
 * A thrown pizza: Movement fills its speed and ingredient flags, and each frame it looks for a
 * waiting customer at its table whose z it has reached. If all six flags match exactly, the
 * customer gets happy = 2, otherwise 1. The customer is then sent back and the pizza destroyed. A
 * pizza that reaches no customer is destroyed after 100 frames.
 */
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
        // SET DEFAULT
        collided = false;
        received = false;
        mafioso = false;

        disappear = 100;
		
		// With playsounds set, the object needs three AudioSource components; audio1 plays on
		// spawn and audio2 on delivery.
		if(playsounds) {
        AudioSource[] audios = this.GetComponents<AudioSource>();
        audio1 = audios[0];
        audio2 = audios[1];
        audio3 = audios[2];

        audio1.Play();
		}
    }

    // a launched pizza is received by the waiting customer at its table
    public virtual void Update ()
    {
		// A pizza with no positive speed is never delivered, and because this return comes before
		// the countdown, it never removes itself.
		if (!(speed > 0)) return;
		foreach (GameObject customer_obj in GameObject.FindGameObjectsWithTag("Asiakas"))
		{
			Customer customer = customer_obj.GetComponent(typeof(Customer)) as Customer;
			// Only customers in position and still undecided (happy 0) at the same x can receive
			// it, once the pizza's z is no longer below theirs.
			if (customer && customer.onposition && customer.happy == 0 && customer_obj.transform.position.x == transform.position.x && !(transform.position.z < customer_obj.transform.position.z)) {
				if (customer.pineapple == pineapple && customer.salami == salami && customer.cheese == cheese
				&& customer.mozzarella == mozzarella && customer.oregano == oregano && customer.ham == ham) customer.happy = 2;
				else customer.happy = 1;
				customer.GoBack();
				if (playsounds) audio2.Play();
				Destroy(gameObject);
				return;
			}
		}
		// The countdown is in frames, not seconds, so the lifetime depends on frame rate.
		disappear--;
		if (disappear <= 0) Destroy(gameObject);
    }
}
