/*
 * Moves a UI bird horizontally across the screen at a serialized speed. Whenever the bird leaves
 * the screen, it restarts from a random edge and height. SetRandomPosition picks the starting side
 * and the matching direction, and Update advances the position and checks the bounds.
 */
using UnityEngine;

public class BirdsMove : MonoBehaviour {
    RectTransform bird;
    Vector3 startPosition;

    enum BirdDirection { Left, Right }

    [SerializeField]
    float speed;
    BirdDirection _BirdDirection;
	// Use this for initialization
	void Start () {
        bird = GetComponent<RectTransform>();
        startPosition = bird.position;
        SetRandomPosition();
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 localPosition = bird.position;

        if (_BirdDirection == BirdDirection.Right)
        {
            localPosition.x -= Time.deltaTime * speed;
        }
        else
        {
            localPosition.x += Time.deltaTime * speed;
        }
        bird.position = localPosition;
        // -75 is one unit past the left start of -74, so a bird starting there is not reset at
        // once.
        if (localPosition.x < -75f || localPosition.x > Screen.width)
        {
            OnBecameInvisible();
        }
    }

    void OnBecameInvisible()
    {
        Debug.Log("I am called");
        bird.position = startPosition;
        SetRandomPosition();
    }

    void SetRandomPosition()
    {
        // The int overload returns 0, 1 or 2. Only 1 (one chance in three) starts at the left edge
        // and moves right; 0 and 2 start at the right edge and move left.
        int r = UnityEngine.Random.Range(0, 3);
        int randomPositionX = 0;
        int randomPositionY = 0;
        if (r == 1)
        {
            randomPositionX = -74;
            _BirdDirection = BirdDirection.Left;
        }
        else
        {
            randomPositionX = Screen.width;
            _BirdDirection = BirdDirection.Right;
        }
        
        // Height runs from 100 up to, but not including, Screen.height.
        randomPositionY = UnityEngine.Random.Range(100, Screen.height);
        bird.position = new Vector3(randomPositionX, randomPositionY, 0);

    }


    
}
