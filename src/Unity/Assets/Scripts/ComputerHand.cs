/*
 * Animates the computer's hand during the countdown and shows its random pick. MainManager sets
 * RPS with setCpuChoice, starts and stops motion with Activate and DeActivate while switching
 * UpDown, and then calls setMaterial to show the pick.
 */
using UnityEngine;

public class ComputerHand : MonoBehaviour {

    /// <summary>
    /// Static, so one Activate or DeActivate moves or stops every ComputerHand at once, and the
    /// flag stays set across scene loads.
    /// </summary>
    private static bool move;
    public int RPS;
    public int UpDown;
    public Material[] materials;
    
    void Start () {
        DeActivate();
    }

    public void setMaterial() {
        Debug.Log("cpuChoice: " + RPS);
        // RPS must be 1 to 3 to index materials, which setCpuChoice gives because Random.Range's
        // int maximum is exclusive; an RPS of 0 would throw.
        GetComponent<Renderer>().material = materials[RPS-1];
    }

    void FixedUpdate() {
        if(move == true) {
            switch (UpDown) {
                case 0:
                    this.gameObject.transform.Translate(Vector3.left * Time.fixedDeltaTime * MainManager.animationSpeed * 15f);
                    this.gameObject.transform.Translate(Vector3.back * Time.fixedDeltaTime * MainManager.animationSpeed * 15f);
                    this.gameObject.transform.Rotate(Vector3.up, 90f * Time.fixedDeltaTime * MainManager.animationSpeed);
                    break;
                case 1:
                    this.gameObject.transform.Translate(Vector3.right * Time.fixedDeltaTime * MainManager.animationSpeed * 15f);
                    this.gameObject.transform.Translate(Vector3.forward * Time.fixedDeltaTime * MainManager.animationSpeed * 15f);
                    this.gameObject.transform.Rotate(Vector3.down, 90f * Time.fixedDeltaTime * MainManager.animationSpeed);
                    break;
            }
        }
    }

    public void Activate() {
        move = true;
    }

    public void DeActivate() {
        move = false;
    }

    public void setCpuChoice() {
        RPS = UnityEngine.Random.Range(1, 4);
        Debug.Log("Random Generated : " + RPS);
    }
}
