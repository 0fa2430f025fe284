using UnityEngine;

public class Trigger : MonoBehaviour
{
    #region Fields

    [SerializeField]
    private SpriteRenderer arrowImage;      //to get the reference of the SpriteRenderer of the arrow image on the bow
    [SerializeField]
    private GameObject aimPointer;          //to get the reference of AimPointer GameObject to which the arrow would be aimed
    [SerializeField]
    private Transform refrencePosition;     // used to set the some positions of the arrwows and bow on the bow 
    [SerializeField]
    private AudioSource bowScretch;
    public GameObject arrowPrefab;
    public StringManager s;             //reference to the "StringManager" to accross to the other connected component
    private Transform myTransform;      //to hold the reference of the “Tranform” of this gameobject attached with this script.
    private Vector3 startPosition;      //may be used to store the initial position of the gameobject.
    private Vector3 pos;                //hold the world position of the mouse
    private float max = 1.2f;           //set the boundary of the dragging
    private float min = 0.5f;
    private int _ArrowForce = 8;        //the amount of force applied to shoot the arrow
    [SerializeField]
    private bool isResetToShoot = true;
    private Vector3 _InitialBowRotation;//to hold the intial bow rotation
    private bool isPlayed = true;

    private GameObject arrow;           //the instantiated arrow
    private Vector3 offSet;

    #endregion

    // Use this for initialization
    private void Start()
    {
        myTransform = transform; // set the transform
        startPosition = myTransform.position; // cache the starting position of the gameobject.
        _InitialBowRotation = transform.parent.rotation.eulerAngles; // cache the initial rotation of the bow
        QualitySettings.vSyncCount = 0;

    }
    // to enable the stringManger for the next shoot()
    public void ResetToShoot()
    {
        if (Game.showPath)
        {
            InputScript.instance.HideDots();
        }
        // Cancelling first keeps repeated calls from queuing more than one reset.
        CancelInvoke("_ResetToShoot");
        Invoke("_ResetToShoot", 1);
    }
    // reset the rotation of the bow and rotate it into the intial position.
    public void _ResetToShoot()
    {
        // Resetting to identity before applying the cached Euler angles restores the initial
        // rotation instead of adding to the current one.
        transform.parent.rotation = Quaternion.identity;
        transform.parent.Rotate(_InitialBowRotation);
        s.OnDrag();
        EnableArrow();
    }

    private void Update()
    {
    }

    #region Mouse event

    //when mouse click down for the shoot
    private void OnMouseDown()
    {
        if (Game.currentState != GameEnum.GameState.Playing)
        {
            return;
        }
        if (!isResetToShoot)
        {
            return;
        }
        if (Game.showPath)
        {
            InputScript.instance.isEligibleToShow = true;
        }

        arrow = Instantiate(arrowPrefab, arrowImage.transform.position, transform.rotation) as GameObject;
        // The new arrow stays hidden and kinematic while drawing, so it neither shows twice nor
        // falls before release.
        arrow.GetComponent<SpriteRenderer>().enabled = false;
        arrow.GetComponent<Rigidbody>().isKinematic = true;

        Vector3 objectScreenPosition = Camera.main.WorldToScreenPoint(myTransform.position);
        isPlayed = false;
        // The offset is only updated when the press lands within 20 screen pixels of the grip;
        // otherwise the previous offset is reused.
        if (Vector2.Distance(objectScreenPosition, Input.mousePosition) < 20)
        {
            Vector3 objectMousePosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
            objectMousePosition.z = 0;
            offSet = objectMousePosition - myTransform.position;
        }
    }
    // when the mouse start dragging
    private void OnMouseDrag()
    {
        if (Game.currentState != GameEnum.GameState.Playing)
        {
            return;
        }
        if (!isResetToShoot)
        {
            return;
        }
        if (Game.showPath)
        {
            InputScript.instance.isEligibleToShow = true;
        }

        // The arrow is null when the press was rejected, so drag and release do nothing.
        if (arrow == null)
        {
            return;
        }

        // isPlayed limits the creak to once per press; OnMouseDown clears it.
        if (!bowScretch.isPlaying && !isPlayed)
        {
            isPlayed = true;
            bowScretch.Play();
        }

        pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
        pos.z = 0;

        Vector3 _RelativeMousPos = myTransform.parent.position;
        _RelativeMousPos.z = 0;
        //dragging the arrow with bow
        if (Vector3.Distance(pos, _RelativeMousPos) <= max && Vector3.Distance(pos, _RelativeMousPos) >= min)
        {
            // With t = 1 Lerp returns pos + offSet exactly.
            myTransform.position = Vector3.Lerp(myTransform.position, pos + offSet, 1);
            myTransform.parent.LookAt(myTransform.position);
        }
        else if (Vector3.Distance(pos, _RelativeMousPos) >= max)
        {
            // Beyond max the grip is clamped to the point max units along the line from bow to
            // mouse. With the bow at (0,0) and mouse at (3,4), distance 5 gives (0.72, 0.96).
            float xA = myTransform.parent.position.x;
            float yA = myTransform.parent.position.y;
            float xB = pos.x;
            float yB = pos.y;

            // coordinate for center of from pointA to pointB with distance "dist"
            float xC = xA + (xB - xA) * max / (Vector3.Distance(_RelativeMousPos, pos));
            float yC = yA + (yB - yA) * max / (Vector3.Distance(_RelativeMousPos, pos));

            var position = new Vector3(xC, yC, 0);

            myTransform.position = position + offSet;
            myTransform.parent.LookAt(myTransform.position);

        }

        s.OnDrag();

    }

    // on ideal mouse up used to shoot the arrow at the specified position with the specified rotation
    private void OnMouseUp()
    {
        if (Game.currentState != GameEnum.GameState.Playing)
        {
            return;
        }
        if (!isResetToShoot)
        {
            return;
        }
        if (Game.showPath)
        {
            InputScript.instance.isEligibleToShow = false;
        }
        if (arrow == null)
        {
            return;
        }
        // Blocks further presses until EnableArrow runs after the reset.
        isResetToShoot = false;
        if (bowScretch.isPlaying)
        {
            bowScretch.Pause();
        }
        // Draw length is the grip's distance from its rest position, so it must be measured before
        // the grip is snapped back on the next line, or it would always be 0.
        float _Distance = Vector2.Distance(new Vector2(myTransform.position.x, myTransform.position.y), new Vector2(startPosition.x, startPosition.y));
        myTransform.position = startPosition;
        arrowImage.enabled = false;
        arrow.transform.position = arrowImage.transform.position;
        arrow.transform.rotation = transform.rotation;
        arrow.GetComponent<SpriteRenderer>().enabled = true;
        ArrowScript ap = arrow.GetComponent<ArrowScript>();
        ap.trigger = this;
        ap.DoDestroy();
        Vector3 _TargetDir = (aimPointer.transform.position - myTransform.position);
        _TargetDir.z = 0;
        // apply the force on the arrow are rotation to make it shoot form the bow.
        Rigidbody rigidbody = arrow.GetComponent<Rigidbody>();
        rigidbody.isKinematic = false;
        // Impulse = direction × 8 × draw length; a 1.0 draw with a 2-unit direction gives an
        // impulse of magnitude 16. The direction is not normalized, so the pointer's distance also
        // scales the shot.
        rigidbody.AddForce((_TargetDir) * _ArrowForce * _Distance, ForceMode.Impulse);

        s.OnDrag(); // this function is used to return the Bow into the initial position.
        LevelManager.instance.ArrowUsed(); // used to check the for total number of the shoots.
        Invoke("_OnGameOver", 1);
    }

    #endregion

    // to enable the BoW image when new arrow is instantiated. 
    public void EnableArrow()
    {
        isResetToShoot = true;
        arrowImage.enabled = true;
    }
    // used to enable the GameOver Dialog after the arrow is shoot.
    private void _OnGameOver()
    {
        arrowImage.enabled = false;
        LevelManager.isGameOver = true;
        LevelManager.instance.OnGameOverWithArrow();
    }
}
