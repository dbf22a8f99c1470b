/*
 * Drives a camera that follows a target with a per-mode offset, or sits on a handle bar.
 * callFixedUpdate turns the target position into the look point targetToFollow. callLateUpdate
 * places the camera a fixed Z distance from that point, and updateXOffset then shifts it along X
 * by a speed-based, rate-limited amount and aims it at the point. The mode persists in
 * PlayerPrefs, and every switch goes through modeChanged, which saves it and moves the camera at
 * once.
 */
using UnityEngine;

public class AngarCamera : MonoBehaviour {

	public Transform target;
	public Transform handleBar;

	private int cameraMode;

	/// <summary>
	/// The cycle wraps at this count, so setNextMode and setPreviousMode step only through DEFAULT,
	/// CLOSER and TOP_LEFT_FAR.
	/// </summary>
	private int cameraModeCount = 3;

    private Vector3 targetToFollow;
	
	/// <summary>
	/// Captured in Start after the initial tilt; modeChanged restores it for every mode except
	/// HANDLE_BAR.
	/// </summary>
	private Quaternion defaultOrientation;

	void Start(){

		cameraMode = PlayerPrefs.GetInt("CameraMode",(int) CAMERA_MODE.CLOSER);

		// The tilt is applied before defaultOrientation is read, so the stored orientation
		// includes it.
		transform.Rotate(new Vector3(13f,14f,0f));
		
		defaultOrientation = transform.rotation;

		modeChanged();

        xPos = transform.position.x;
	}

    void FixedUpdate()
    {
        callFixedUpdate();
    }

	void LateUpdate () {
        callLateUpdate();
	}

    void callFixedUpdate()
    {
        if (target != null)
        {
            switch (cameraMode)
            {
                case (int)CAMERA_MODE.DEFAULT:
                    // Offsets are world units added to the target position; HANDLE_BAR leaves
                    // targetToFollow as it was.
                    Vector3 tOffset = target.position; 
                    tOffset.y += 0.45f;
                    tOffset.x += 0.7f;
                    targetToFollow = tOffset;
                    break;
                case (int)CAMERA_MODE.CLOSER:
                    Vector3 offset = target.position;
                    offset.y += 0.29f;
                    offset.x += 0.5f;
                    targetToFollow = offset;
                    break;
                case (int)CAMERA_MODE.TOP_LEFT_FAR:
                    Vector3 farOffset = target.position;
                    farOffset.y += 0.2f;
                    farOffset.x += 1.3f;
                    targetToFollow = farOffset;
                    break;
                case (int)CAMERA_MODE.HANDLE_BAR:

                break;
            }
        }
    }

    float xPos;

    float lastXOffset = 0f;

    void updateXOffset(float _cameraDistance,float _currentTargetSpeed, float _currentTargetSpeedSign){

        float tXOffset = 0f;
        float minXOffset = -2f;

        if (cameraMode != (int)CAMERA_MODE.TOP_LEFT_FAR)
        {
            // With distance -3.12 the factor is about -0.175, so speed 6 with sign +1 gives about
            // -1.05, which the clamp keeps within -2 to 0.5.
            tXOffset = (1f / (_cameraDistance * 1.65f)) * _currentTargetSpeed * 0.9f * _currentTargetSpeedSign;

            tXOffset = Mathf.Clamp(tXOffset, minXOffset, -minXOffset / 4);

            if (cameraMode == (int)CAMERA_MODE.CLOSER)
            {
                // CLOSER mirrors the shift, giving about +1.05 in the same example.
                tXOffset *= -1;
            }

            Debug.Log(tXOffset);

            //You have to move 2 * change from distance  * 1 sec = 2 meters / sec

            float diff = Mathf.Abs(lastXOffset - tXOffset);

            float fromZeroToFull01 = Mathf.Clamp01(_currentTargetSpeed / 4f);

            // The offset may change by at most 2 units per second, scaled down below speed 4;
            // speed 6, deltaTime 0.02 and lastXOffset 0 give a step of 0.04 toward 1.05. At speed
            // 0 the allowed step is zero and the last offset holds.
            if (diff > (2 * Time.deltaTime) * fromZeroToFull01)
            {
                tXOffset = lastXOffset + ((2 * Time.deltaTime) * fromZeroToFull01 * -Mathf.Sign(lastXOffset - tXOffset));
            }
        }


        // callLateUpdate has just placed the camera at targetToFollow, so the shift is measured
        // from that point and does not build up across frames.
        xPos = transform.position.x + tXOffset;

        transform.position = new Vector3(xPos, transform.position.y, transform.position.z);

        transform.LookAt(targetToFollow);

        // The next call limits its change from this value; TOP_LEFT_FAR stores 0.
        lastXOffset = tXOffset;
    }

    void callLateUpdate()
    {
        float distance = -3.12f;

        float currentTargetSpeed = 0f;
        float currentTargetSpeedSign = 0f;



        if (target != null)
        {
            // Target speed from X and Y velocity only, tripled; the sign of X velocity gives the
            // direction used by updateXOffset.
            currentTargetSpeed = 3 * Mathf.Sqrt(Mathf.Pow(target.rigidbody.velocity.x, 2) + Mathf.Pow(target.rigidbody.velocity.y, 2));

            currentTargetSpeedSign = Mathf.Sign(target.rigidbody.velocity.x);
        }

        switch (cameraMode)
        {
            case (int)CAMERA_MODE.DEFAULT:

                distance = -3.12f;

                transform.position = targetToFollow + new Vector3(0f, 0f, distance);

                updateXOffset(distance, currentTargetSpeed, currentTargetSpeedSign);

                break;
            case (int)CAMERA_MODE.CLOSER:
                distance = -3.12f;

                transform.position = targetToFollow + new Vector3(0f, 0f, distance);

                updateXOffset(distance, currentTargetSpeed, currentTargetSpeedSign);

                break;
            case (int)CAMERA_MODE.TOP_LEFT_FAR:
                distance = -4f;

                transform.position = targetToFollow + new Vector3(0f, 0f, distance);

                updateXOffset(distance, currentTargetSpeed, currentTargetSpeedSign);

                break;
		
			case (int)CAMERA_MODE.HANDLE_BAR: 
				// Copies the handleBar pose outright, with no offset or smoothing.
				transform.position = handleBar.position;
				transform.rotation = handleBar.rotation;
			break;
		}
	}
	
	/// <summary>
	/// Shifts the angle by 360 once when it lies beyond ±360, then clamps it; 370 with limits -90
	/// and 90 becomes 10.
	/// </summary>
	public static float ClampAngle (float angle, float min, float max) {
		 if (angle < -360F)
		 angle += 360F;
		 if (angle > 360F)
		 angle -= 360F;
		 return Mathf.Clamp (angle, min, max);
	}
	
	void modeChanged(){
		PlayerPrefs.SetInt("CameraMode",cameraMode);
		PlayerPrefs.Save();
		
		// Both updates run first so the camera is already placed for the new mode when its
		// orientation is set below.
		callFixedUpdate();
        callLateUpdate();

        if (cameraMode == (int)CAMERA_MODE.HANDLE_BAR){
			// Added on top of the handleBar rotation that callLateUpdate has just copied.
			transform.Rotate(new Vector3(-13f,76f,0f));
			camera.nearClipPlane = 0.07f;
		}
		else{
			transform.rotation = defaultOrientation;
			
			camera.nearClipPlane = 0.1f;
		}
	}

	public void setNextMode(){
		
		cameraMode++;
		
		if(cameraMode == cameraModeCount){
			cameraMode = 0;
		}
		
		modeChanged();
	}
	
	public void setPreviousMode(){
		
		cameraMode--;
		
		if(cameraMode == -1){
			cameraMode = cameraModeCount - 1;
		}
		
		modeChanged();
	}
	
	public int getMode(){
		return cameraMode;
	}
		
	public enum CAMERA_MODE{
		DEFAULT,
		CLOSER,
		TOP_LEFT_FAR,
		HANDLE_BAR
	}
}
