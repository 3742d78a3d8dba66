/*
 * A drag-and-drop piece for the door minigame. A click on the piece picks it up, Update makes it
 * follow the mouse on later frames, and a second click drops it. Drop snaps the piece to its
 * target when it is close enough and reports to DressShopDoorMGController; otherwise the piece
 * goes back to the position and rotation recorded in Start. While the piece is not carried, the
 * DoRotation coroutine spins it. A static flag allows only one piece to be carried at a time.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class DressShopDoorMGItem : MonoBehaviour {
    /// <summary>
    /// This is the snap radius in world units, measured in 2D. For example, a drop 0.3 from the
    /// target snaps, and a drop 0.4 away returns to start.
    /// </summary>
    protected const float maxDistance = 0.35f;
    [SerializeField] private float rotationSpeed;
    [SerializeField] private Transform target;

    protected bool isMoving = false;
    protected Vector3 startingPos;
    protected Vector3 startingRotation;
    protected int startingSortingOrder;
    /// <summary>
    /// The flag is static, so every item of this class and its subclasses shares it. It is set on
    /// pickup and cleared only when a drop tween completes.
    /// </summary>
    protected static bool isAnyPicked = false;

    private bool isCorrect = false;
    public bool IsCorrect
    {
        get { return isCorrect; }
        set
        {
            // Disabling the collider makes the raycast miss this piece, so a placed piece cannot
            // be picked up again.
            if (value) GetComponent<PolygonCollider2D>().enabled = false;
            isCorrect = value;
        }
    }
    
	protected void Start () {
        startingPos = transform.position;
        startingRotation = transform.eulerAngles;
        startingSortingOrder = GetComponent<SpriteRenderer>().sortingOrder;
        StartCoroutine("DoRotation");
	}
	
	// Update is called once per frame
	public void Update () {
        // Each frame either handles a click or drags the piece, never both, so the piece does not
        // move on the click frame. Clicks are ignored while CurrentOpenedDialog is set.
        if (Input.GetMouseButtonDown(0) && !UIController.Instance.UIDialogsController.CurrentOpenedDialog)
        {
            StartRaycasting(Input.mousePosition);
        }
        else if (isMoving)
        {
            // Adding 9 to z sets the depth of the converted point. For example, a mouse z of 0
            // becomes depth 9 in front of the camera.
            MoveTo(Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z + 9f)));
        }
    }
    protected void MoveTo(Vector3 newPos)
    {
        transform.position = newPos;
    }

    protected void StartRaycasting(Vector3 screenPos)
    {
        // A zero direction turns this into a point query that returns the collider under the
        // cursor, if there is one.
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(screenPos), Vector2.zero);

        if (hit.collider != null && gameObject == hit.collider.gameObject)
        {
            // This blocks picking up a second piece while another is carried. The carried piece
            // passes the check because its isMoving is true, so the click toggles it to a drop.
            if (!isMoving && isAnyPicked) return;
            isMoving = !isMoving;
            OnLeftPointerClick(screenPos);
        }
    }

    protected void OnLeftPointerClick(Vector3 screenPos)
    {
        if(isMoving)
        {
            isAnyPicked = true;
            StopCoroutine("DoRotation");

            // A 0.15 s tween brings the piece under the cursor and straightens it; after that,
            // Update drags it each frame.
            transform.DOMove(Camera.main.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, screenPos.z + 9f)), 0.15f);
            transform.DORotate(startingRotation, 0.15f);
        }
        else
        {
            Drop();
        }
    }
    /// <summary>
    /// isAnyPicked is reset only inside the tween callbacks, so no piece can be picked up during
    /// the 0.25 s snap or return.
    /// </summary>
    protected virtual void Drop()
    {
        if (Vector2.Distance(transform.position, target.position) < maxDistance)
        {
            transform.DOMove(target.position, 0.25f).OnComplete(() =>
            {
                transform.parent = target;
                GetComponent<SpriteRenderer>().sortingOrder = 0;
                isAnyPicked = false;
                AudioManager.Instance.CreateSoundAudioSource("audio/mg_dress_shop_door_shard", 0.8f, false);
            });
            IsCorrect = true;
            DressShopDoorMGController.Instance.EndCheck();
            return;
        }
        StartCoroutine("DoRotation");
        transform.eulerAngles = startingRotation;
        transform.DOMove(startingPos, 0.25f).OnComplete(() => 
        {
            GetComponent<SpriteRenderer>().sortingOrder = startingSortingOrder;
            isAnyPicked = false;
        });
    }

    /// <summary>
    /// The coroutine runs until it is stopped. Every fixedDeltaTime seconds it adds rotationSpeed
    /// degrees to z and keeps x and y at their start values. It is started by name so that
    /// StopCoroutine("DoRotation") on pickup can stop it.
    /// </summary>
    protected IEnumerator DoRotation()
    {
        while (true)
        {
            yield return new WaitForSeconds(Time.fixedDeltaTime);
            transform.rotation = Quaternion.Euler(startingRotation.x, startingRotation.y, transform.eulerAngles.z + rotationSpeed);
        }
    }
}
