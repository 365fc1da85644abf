/*
 * Pages a horizontal list by swipes: while Fire1 is held the list follows SlideTrig's x offset,
 * and on release Snap moves one page when the drag passed a tenth of the width and index allows.
 * Afterwards Monitor eases moveWide toward one panel width in direction k.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class List: MonoBehaviour {

    public Transform list;
    public Transform SlideTrig;
    public int Panelnumber;

    private Vector3 pos;
    private Vector3 pos1;
    private int index;
    private float Wide;
    private int trig;
    private float moveWide;
    private int k;

    // Use this for initialization
    void Start () {
        pos = list.localPosition;
        pos1 = list.localPosition;
        index = 0;
        trig = -1;
        moveWide = 0;
        k = 0;
        Wide = this.GetComponent<RectTransform>().rect.width;
    }

    // Update is called once per frame
    void Update () {
        Monitor();
        Snap();
    }
    void Monitor() {
        // Covers a tenth of the remaining gap each frame; with Wide 800 and k -1, moveWide goes
        // from -100 to -170 in one frame.
        moveWide = Mathf.Lerp( moveWide, Wide * k, 0.1f);
        if (trig==0) {
            list.localPosition = pos1 + (SlideTrig.localPosition.x + Wide*k) * Vector3.right;
        }
        else {
            list.localPosition = pos1 + moveWide * Vector3.right;
        }
        if (Input.GetButtonDown("Fire1")) {
            trig = 0;
        }
        else if (Input.GetButtonUp("Fire1")) {
            trig = 1;
        }
    }
    void Snap() {
        if (trig == 1) {
            if (SlideTrig.localPosition.x < -Wide / 10) {
                if (index < Panelnumber - 1) {
                    trig = -1;
                    // pos1 is anchored at the page being left and moveWide starts at the drag
                    // offset, so the list continues from where it was released without a jump.
                    pos1 = pos - index * Wide * Vector3.right;
                    k = -1;
                    moveWide = SlideTrig.localPosition.x;
                    index++;
                }
            }
            else if (SlideTrig.localPosition.x > Wide / 10 && index > 0) {
                trig = -1;
                pos1 = pos - index * Wide * Vector3.right;
                k = 1;
                moveWide = SlideTrig.localPosition.x;
                index--;
            }
        }
    }
}
