/*
 * Slides a damage number sideways: StartDamageUIMoving picks a random horizontal distance of up to
 * 200 units either way and tweens a value from 0 to 1 over 0.8 s, which iTween passes by name to
 * moveDamageUIITween.
 */
using UnityEngine;

public class MoveDamageValueUI : MonoBehaviour
{
    private float fMoveTo;
    private float fPosXInit;
    private Vector3 vPos;
    private RectTransform rTrans;

    void Start()
    {
        rTrans = gameObject.GetComponent<RectTransform>();
    }

    public void StartDamageUIMoving()
    {
        if(null == rTrans)
        {
            rTrans = gameObject.GetComponent<RectTransform>();
        }
        fMoveTo = Random.Range(-200f, 200f);
        fPosXInit = rTrans.localPosition.x;

        iTween.ValueTo(
            this.gameObject,
            iTween.Hash(
                "from", 0f,
                "to", 1f,
                "onupdatetarget", gameObject,
                "onupdate", "moveDamageUIITween",
                "easetype", iTween.EaseType.easeOutQuad,
                "time", 0.8f,
                "oncompletetarget", gameObject
            )
        );
    }

    private void moveDamageUIITween(float fRange)
    {
        vPos = rTrans.localPosition;
        // x = start + distance * fraction, e.g. 50 + (-120 * 0.5) = -10.
        vPos.x = fPosXInit + fMoveTo * fRange;
        rTrans.localPosition = vPos;
    }
}
