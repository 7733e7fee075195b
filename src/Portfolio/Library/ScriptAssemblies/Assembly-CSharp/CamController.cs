/*
 * Follows the Player-tagged object each frame: the camera moves part of the way toward it, x and y
 * are clamped into the limit box, and z stays at cameraHeight.
 */
using UnityEngine;

public class CamController : MonoBehaviour {
	
	public float rightLimit;
	public float leftLimit;
	public float topLimit;
	public float bottomLimit;

    public float cameraHeight = -10f;
    private GameObject Player;
	private Vector2 posOffset;

    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.FindWithTag("Player");
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 startPos = transform.position;

        Vector3 endPos = Player.transform.position;
        endPos.x += posOffset.x;
        endPos.y += posOffset.y;
        endPos.z = cameraHeight;

        // Slerp with Time.deltaTime moves a frame-scaled share of the gap, interpolating angle and
        // length rather than along a straight line.
        transform.position = Vector3.Slerp(startPos, endPos, Time.deltaTime);
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, leftLimit, rightLimit),
            Mathf.Clamp(transform.position.y, bottomLimit, topLimit), transform.position.z);
        
    }


}
