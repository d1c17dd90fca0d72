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
}
