using UnityEngine;

public class TheBus : MonoBehaviour {
	public Camera m_camBus;     // The camera that serves the bus
	public Camera m_camMain;    // The camera that serves game objects
	
	private float m_busRouteLength; // The length of the route the bus rides on (screen units)
	private float m_busLongStraight;   // The length of the long straight route's part (screen units)
	private float m_busShortStraight;  // The length of the short straight route's part (screen units)
	private float m_busRoundCorner; // The length of the round corner route's part (screen units)
	private float[] m_busRouteParts; // Lengths of the route's parts (screen units)
	
	private int m_shiftedStopNo = -1;  // A stop number for the shifted stop

	// Animation vars
	private float m_start;          // The start position of the bus (0...1)
	private float m_length;         // The length of the bus's path (0...1)
	private float m_percent;        // Current path's portion that the bus has covered (0...1)
	// On done animation delegate:
	private Utils.SimpleDelegate m_onFinishedAnim = null;

	/// <summary>
	/// Sets a new position for the shifted stop
	/// </summary>
	/// <param name="_newStopNo">The shifted stop's index</param>
	public void setShiftedStopNo(int _newStopNo) {
		m_shiftedStopNo = _newStopNo;
	}

	/// <summary>
	/// Resets the shifted stop position
	/// Now there is no shifted stop
	/// </summary>
	public void resetShiftedStop() {
		m_shiftedStopNo = -1;
	}

	/// <summary>
	/// Moves the bus to the given stop using animation
	/// </summary>
	/// <param name="_nextStop">The stop index</param>
	public void moveToStop(int _nextStop) {
		// Start the bus animation
		moveToStop(_nextStop, null);
	}

	/// <summary>
	/// Moves the bus to the given stop using animation
	/// Then calls the on done delegate
	/// </summary>
	/// <param name="_nextStop">The stop index</param>
	/// <param name="_onDone">On animation done delegate</param>
	public void moveToStop(int _nextStop, Utils.SimpleDelegate _onDone) {
		// Start the bus animation (from the current position to the given stop)
		m_start = curBusPos;
		
		// Find the stop's position
		float pos = getStopPathPos(_nextStop);
		
		// Check if the stop and the position are the same
		if (Mathf.Abs(m_start - pos) < 0.01f) { // If so,
			// A zero length keeps curBusPos at m_start, whatever m_percent is.
			m_length = 0;
			// No animation is needed, so return
			if (_onDone != null) {
				_onDone();
			}
			return;
		}
		// Calculate the length of the animation
		m_length = (m_start < pos) ? (pos - m_start) : (1.0f + pos - m_start);
		
		// Start the animation
		m_percent = 0;

		// Stored after the early return, so a stop already reached calls _onDone at once and never
		// through Update.
		m_onFinishedAnim = _onDone;
	}

	/// <summary>
	/// Gets the world position of the given stop
	/// </summary>
	/// <returns>The stop's world position</returns>
	/// <param name="_stopNo">The stop's index</param>
	public Vector3 getStopWorldPosition(int _stopNo) {
		// Get the position of the given stop on the path track
		Vector3 stopPos = getBusWorldPosInfo(getStopPathPos(_stopNo))[0];
		// Transform the position as the position of the main camera
		Vector3 mainPos = m_camBus.WorldToViewportPoint(stopPos);
		Vector3 retVal = m_camMain.ViewportToWorldPoint(mainPos);
		retVal.z = 0; // Flatten to 0
		// The stop position is mapped from the bus camera's viewport into the main camera's world,
		// so both cameras must keep seeing the same screen area.
		retVal.y -= 0.5f; // Move a little down from the center on screen
		return retVal;
	}

	/// <summary>
	/// Use this for initialization
	/// </summary>
	private void Start() {
		// Calulcate bus route parameters
		m_busRouteLength = 2 * ((Constants.BP_SIZE.x + Constants.BP_SIZE.y) + Constants.BP_RADIUS * (Mathf.PI - 4));
		m_busLongStraight = Constants.BP_SIZE.x - 2 * Constants.BP_RADIUS;
		m_busShortStraight = Constants.BP_SIZE.y - 2 * Constants.BP_RADIUS;
		m_busRoundCorner = 0.5f * Mathf.PI * Constants.BP_RADIUS;
		// Order matters: long straight, corner, short straight, corner. getBusRoutePart and
		// getBusWorldPosInfo index this with "% 4", so one lap has 8 parts (0..7).
		m_busRouteParts = new float[] {m_busLongStraight, m_busRoundCorner, m_busShortStraight, m_busRoundCorner};
		
		// Set the bus's position at the 0 stop
		m_start = 0;
		m_length = 0;
		// A percent of 1 means no animation is running, so Update leaves the bus where putInPlace
		// sets it.
		m_percent = 1;
		
		putInPlace();
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	private void Update() {
		// Check if bus animation is needed
		if (m_percent < 1) {
			// It is animating, so move it along the path
			m_percent += Constants.BP_SPEED * Time.deltaTime;
			// Update bus's position on the path
			putInPlace();
			// If the animation is done, call the delegate
			if (m_percent >= 1 && m_onFinishedAnim != null) {
				// Called once, on the frame m_percent first reaches 1; later frames skip it
				// because the outer check fails.
				m_onFinishedAnim();
			}
		}
	}

	/// <summary>
	/// Gets the stop's position on the bus's path
	/// </summary>
	/// <returns>Normalized stop's path position (0...1)</returns>
	/// <param name="_stopNo">The stop's index</param>
	private float getStopPathPos(int _stopNo) {
		// Only the stop set through setShiftedStopNo uses the shifted table; with -1 every stop
		// uses the normal table.
		return (_stopNo == m_shiftedStopNo) ? Constants.BP_STOPS_SHIFTED[_stopNo] : Constants.BP_STOPS_NORMAL[_stopNo];
	}
	
	// Current bus's position on the path (local normalized value: 0...1)
	private float curBusPos {
		get {
			// SmoothStep eases in and out, so the bus speeds up and slows down along the
			// animation.
			float posVal = m_start + m_length * Mathf.SmoothStep(0, 1, m_percent);
			// Wraps one lap only; m_start and m_length are each at most 1, so the sum stays below
			// 2.
			return (posVal > 1) ? (posVal - 1) : posVal;
		}
	}
	
	/// <summary>
	/// Updates bus's position on the path
	/// </summary>
	private void putInPlace() {
		Vector3[] parts = getBusWorldPosInfo(curBusPos);
		transform.position = parts[0];
		transform.eulerAngles = parts[1];
	}

	/// <summary>
	/// Gets the bus path's information
	/// </summary>
	/// <returns>Array of Vector3 values: position and angles</returns>
	/// <param name="_busPos">Bus position (local normalized value: 0...1)</param>
	private Vector3[] getBusWorldPosInfo(float _busPos) {
		Vector3 retVal;
		Vector3 retAng = new Vector3(0,0,0);
		retVal = retAng;
		
		// Find the part of the path
		float part = getBusRoutePart(_busPos);
		
		// Split part to the int and fraction parts
		int partInt = Mathf.FloorToInt(part);
		float partFrac = part - partInt;
		
		// Calculate the fraction part value
		float fracLength = partFrac * m_busRouteParts[partInt % 4];
		
		// Get start point according to the part's index
		Vector3 start = Constants.BP_ORIGIN;
		
		int mx = 1;
		
		// Check the part to be of the straight part or under the round corner
		if (partInt % 2 == 0) {
			// Straight
			if (partInt % 4 == 0) {
				// Part 0 runs from the right end of the long straight toward the left, so x starts
				// at the far end and mx flips the direction.
				if (partInt == 0) {
					// Opposite
					start.x += m_busLongStraight + Constants.BP_RADIUS;
					mx = -1;
				}
				else {
					// 1st
					start.x += Constants.BP_RADIUS;
				}
				
				// Part 0 lies on the origin's row; part 4 lies BP_SIZE.y higher.
				float temp_y = (partInt == 0) ? (start.y) : (start.y + Constants.BP_SIZE.y);
				
				retVal = new Vector3(start.x + mx * fracLength, temp_y, Constants.BP_ORIGIN.z);
				retAng = new Vector3(0, 0, (mx < 0) ? 180 : 0);
			}
			else {
				// Part 6 runs downward along the right side; part 2 runs upward along the left
				// side.
				if (partInt == 6) {
					// Opposite
					start.y += m_busShortStraight + Constants.BP_RADIUS;
					mx = -1;
				}
				else {
					// 1st
					start.y += Constants.BP_RADIUS;
				}
				
				float temp_x = (partInt == 6) ? (start.x + Constants.BP_SIZE.x) : (start.x);
				
				retVal = new Vector3(temp_x, start.y + mx * fracLength, Constants.BP_ORIGIN.z);
				retAng = new Vector3(0, 0, mx * 90);
			}
		}
		else {
			// Round
			float angle = fracLength / Constants.BP_RADIUS;
			
			int cornerIdx = partInt / 2; // Find corner's index
			// Each corner starts a quarter turn further round and the angle grows clockwise, hence
			// the negative sign.
			float azimuth = -angle - (cornerIdx + 1) * 0.5f * Mathf.PI; // azimyth for this corner
			
			start.x += Constants.BP_RADIUS; // Shift to the circle
			start.y += Constants.BP_RADIUS;
			
			// Corners 2 and 3 are centred on the right side, corners 1 and 2 on the top side.
			if (cornerIdx == 2 || cornerIdx == 3) {
				start.x += m_busLongStraight; // Move to the 3rd and 4th corners' centers (to the right of the last long straight part)
			}
			
			if (cornerIdx == 1 || cornerIdx == 2) {
				start.y += m_busShortStraight; // Move to the 2nd and 3rd corners' centers (above the last short straight part)
			}
			
			retVal = new Vector3(start.x + Constants.BP_RADIUS * Mathf.Cos(azimuth), start.y + Constants.BP_RADIUS * Mathf.Sin(azimuth), Constants.BP_ORIGIN.z);
			
			// Calculating bus's angle...
			float degAngle = azimuth * 180 / Mathf.PI - 90;
			retAng = new Vector3(0, 0, degAngle);
		}
		
		return new Vector3[] {retVal, retAng};
	}

	/// <summary>
	/// Finds the part of the bus path on which the pos positions
	/// </summary>
	/// <returns>Normalized path part (0...8)</returns>
	/// <param name="_busPos">Normalized position (0...1)</param>
	private float getBusRoutePart(float _busPos) {
		// Converts the normalized position into a distance along the route, in the same units as
		// the part lengths.
		float los = m_busRouteLength * _busPos;
		
		// Find what part contains pos
		int idx = 0;
		float condVal = m_busLongStraight; // Default value for the 1st straight part
		// Adds part lengths until they reach that distance; idx can exceed 3, the "% 4" repeats
		// the four lengths for the second half of the lap.
		while (condVal < los) {
			idx ++;
			condVal += m_busRouteParts[idx % 4];
		}
		
		// Check the border value
		float ratio = 1 - (condVal - los) / m_busRouteParts[idx % 4];
		
		// Append the fractional part
		return idx + ratio;
	}
}
