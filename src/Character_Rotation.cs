/*
 * Lets the player drag on a character's collider to turn it or tilt the camera, and tap it to play
 * an idle action. OnMouseDown records the press position and finds the child Animator. OnMouseDrag
 * compares each pointer position with the previous one: a mostly horizontal move turns the object
 * about its up axis, and a mostly vertical move slides the camera's parent between two fixed
 * rotations. OnMouseUp treats a release near the press as a tap, and Update eases the animator's
 * "Rotation" float toward the value computed during the drag. Pointer events over UI are ignored.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using DORTATIA;

public class Character_Rotation : MonoBehaviour
{
    [SerializeField]
    private Camera curCamera;
    Vector3 vCamRot;
    float fCamVerticalRot = 0.75f;

    [SerializeField]
    private GameObject nodeToRotate;

	float xPos;
    float xOffset;

	float yPos;
    float yOffset;

    Vector2 clickPos;

	/// <summary>
	/// Stays false until the first drag frame, so that frame uses zero offsets instead of a delta
	/// from stale xPos/yPos.
	/// </summary>
	bool bDrag;

    Animator _anim;
    float fAnimRotation;

    Vector3 vCharacterForward = new Vector3( -0.1736483f, 0.0f, 0.9848078f );
    Vector3 vCharacterLeft = new Vector3( -0.9848078f, 0.0f, -0.1736483f );

    Quaternion qCamHigh = new Quaternion( 0.0f, 0.9659258f, 0.258819f, 0.0f );
    Quaternion qCamLow = new Quaternion( 0.0f, 0.9961947f, 0.08715574f * -1f, 0.0f );


    int idxTouchMotion;

	// Use this for initialization
	void Start()
    {
        curCamera = (null == curCamera) ? Camera.main : curCamera;
        nodeToRotate = (null == nodeToRotate) ? gameObject : nodeToRotate;
        idxTouchMotion = 0;

        vCamRot = curCamera.transform.parent.right;
    }

    void OnMouseDown()
    {
        if (EventSystem.current.IsPointerOverGameObject() || IsPointerOverUIObject() )
            return;
		
        clickPos.x = Input.mousePosition.x;
        clickPos.y = Input.mousePosition.y;

        _anim = GetComponentInChildren<Animator>();
    }

    void OnMouseDrag()
    {
		if (EventSystem.current.IsPointerOverGameObject() || IsPointerOverUIObject() )
			return;

		if (Input.GetMouseButtonDown(0))
		{
			xPos = Input.mousePosition.x;
			yPos = Input.mousePosition.y;
		}

		if(bDrag)
		{
			xOffset =- (xPos - Input.mousePosition.x);
			yOffset = -(yPos - Input.mousePosition.y);
		}
		else
		{
			xOffset = 0;
            yOffset = 0;
		}
		// Only the dominant axis acts each frame. For example, a move of (+6, -1) pixels keeps x
		// at 6 and rotates by -6 * deltaTime * 20 about up. Vertical offsets are clamped to ±2 and
		// shift the camera blend by offset * deltaTime * 0.7.
		if(Mathf.Abs(xOffset) > Mathf.Abs(yOffset))
		{
			xOffset = Mathf.Clamp(xOffset, -10.0f, 10.0f);
			transform.Rotate(Vector3.up * -xOffset * Time.deltaTime * 20.0f);
		}
		else
		{
            yOffset = Mathf.Clamp(yOffset, -2.0f, 2.0f);
            rotateCameraVertical(fCamVerticalRot + yOffset * Time.deltaTime * 0.7f);
        }

        xPos = Input.mousePosition.x;
        yPos = Input.mousePosition.y;

		bDrag = true;

        // When the animator faces largely away from vCharacterForward (dot below -0.6), its dot
        // with vCharacterLeft becomes the target for "Rotation"; otherwise the target is 0.
        if (null != _anim)
        {
            if (Vector3.Dot(_anim.transform.forward, vCharacterForward) < -0.6f )
            {
                fAnimRotation = Vector3.Dot(_anim.transform.forward, vCharacterLeft);
            }
            else
            {
                fAnimRotation = 0.0f;
            }
        }
    }

    void Update()
    {
        if (null != _anim)
        {
            _anim.SetFloat("Rotation", Mathf.Lerp(_anim.GetFloat( "Rotation"), fAnimRotation, Time.deltaTime * 10.0f));
        }
    }

	void OnMouseUp()
	{
		if (EventSystem.current.IsPointerOverGameObject() || IsPointerOverUIObject() )
			return;

        if( transform.childCount > 0 )
        {
            float xOffset = clickPos.x - Input.mousePosition.x;
            float yOffset = clickPos.y - Input.mousePosition.y;

            // A release within 5 pixels of the press on both axes counts as a tap, which sets
            // IdleAct and clears it 2 seconds later.
            if( Mathf.Abs(xOffset) < 5.0f && Mathf.Abs(yOffset) < 5.0f )
            {
                if ( null != _anim )
                {
                    _anim.SetBool( "IdleAct", true );
                    StartCoroutine( turnoffIdleAct( _anim, 2.0f ) );
                }
            }
        }

        bDrag =false;
	}

    private void rotateCameraVertical( float fVertRotValue )
    {
        fVertRotValue = Mathf.Clamp(fVertRotValue, 0.0f, 1.0f );

        curCamera.transform.parent.localRotation = Quaternion.Slerp(qCamHigh, qCamLow, fVertRotValue );

        fCamVerticalRot = fVertRotValue;
    }

    IEnumerator turnoffIdleAct( Animator anim, float delay )
    {
        yield return new WaitForSeconds(delay);

        // The animator may be destroyed during the wait; Unity's null check skips the call on a
        // destroyed object.
        if( null == anim )
        {
            yield break;
        }
        anim.SetBool( "IdleAct", false );
    }

    private bool IsPointerOverUIObject()
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData( EventSystem.current );
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }
}
