/*
 * Shows a one-second label with pay, tip and fame change, then destroys its own object.
 */
using UnityEngine;

[System.Serializable]
public class Popup : MonoBehaviour {

    public int pay;
    public int tip;
    public int fame;
    private float life;

    public virtual void Start()
    {
        life = 1;
    }

    public virtual void Update()
    {
        life -= Time.deltaTime;
        if (life <= 0) Destroy(gameObject);
    }

    public virtual void OnGUI()
    {
        // A negative fame already carries its minus sign, so -5 shows as "fame -5" and 5 as "fame
        // +5".
        GUI.Label(new Rect(0, Screen.height / 3, Screen.width, Screen.height / 10), "+" + pay + " +" + tip + " fame " + (fame < 0 ? "" : "+") + fame);
    }
}
