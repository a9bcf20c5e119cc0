using UnityEngine;

/// <summary>
/// Runs in the editor too, so changing the points in the inspector rebuilds the markers.
/// </summary>
[ExecuteInEditMode]
public class DrawCurve : MonoBehaviour
{
	[SerializeField] private GameObject		curvePointPrefab;
	[SerializeField] private Vector3[]		curvePos;
	[SerializeField] private Transform		target;
	[SerializeField] private GameObject[]	resultPoints;
	[SerializeField] private int			nbPoints = 10;
	
	void Update()
	{
		// Destroys the previous markers before creating new ones, so repeated rebuilds do not pile
		// up.
		if(resultPoints != null && resultPoints.Length > 0)
		{
			for(int i = 0; i < resultPoints.Length; i++)
			{
				DestroyImmediate(resultPoints[i]);
			}
		}
		
		Vector3[] curve = Bezier(curvePos, nbPoints, true);
		
		if(curve != null)
		{
			resultPoints = new GameObject[curve.Length];
			
			for(int i = 0; i < curve.Length; i++)
			{
				GameObject go = (GameObject)Instantiate(curvePointPrefab);
				go.transform.parent = target;
				go.transform.localPosition = curve[i];
				resultPoints[i] = go;
			}
		}
		
		// Rebuilds once and then disables itself, and manualUpdate forces another rebuild.
		this.enabled = false;
	}
	
	public void showPoints()
	{
		for(int i = 0; i < resultPoints.Length; i++)
		{
			resultPoints[i].SetActive(true);
		}
	}
	
	public void hidePoints()
	{
		for(int i = 0; i < resultPoints.Length; i++)
		{
			resultPoints[i].SetActive(false);
		}
	}
	
	public void manualUpdate()
	{
		Debug.Log("lalala");
		Update();
	}
	
	/// if _touchBound == true, start and end point are part of the bezier result
	public Vector3[] Bezier(Vector3[] _points, int _pointsAccuracy, bool _touchBound)
	{
		// Security
		if(_points == null || _points.Length < 2 || _pointsAccuracy < 2)
		{
			return null;
		}
		
		if(_touchBound)
		{
			//if only 3 points, only one bezier is performed
			if(_points.Length == 3)
			{
				return BezierC3(_points, _pointsAccuracy);
			}
			else
			{
				// Repeating the first and last points makes the midpoint curve start and end
				// exactly on them. For example A,B,C,D becomes A,A,B,C,D,D.
				Vector3[] newPoints = new Vector3[_points.Length + 2];
				newPoints[0] = _points[0];
				newPoints[_points.Length+1] = _points[_points.Length-1];
				
				for(int i = 1; i <= _points.Length; i++)
				{
					newPoints[i] = _points[i-1];
				}
				
				return Bezier(newPoints, _pointsAccuracy, false);
			}
		}
		else
		{
			int oldNbPoints = _points.Length;
			int writePointer = 0;
			// Each three-point segment gives accuracy-1 new points plus one shared end. For
			// example 5 points and accuracy 10 give 9*3+1 = 28 points.
			Vector3[] result = new Vector3[(_pointsAccuracy-1) * (oldNbPoints-2) + 1];
			
			for(int i = 0; i < oldNbPoints-2; i++)
			{
				Vector3[] points = new Vector3[3];
				
				// Each segment runs from one midpoint to the next, with the middle point as its
				// control, so neighbouring segments meet at the shared midpoint.
				points[0] = (_points[i] + _points[i+1]) * .5f;
				points[1] = _points[i+1];
				points[2] = (_points[i+1] + _points[i+2]) * .5f;
				
				Vector3[] tempLine = BezierC3(points, _pointsAccuracy);
				tempLine.CopyTo(result, writePointer);
				// Steps back one slot so the next segment overwrites the shared joint point
				// instead of duplicating it.
				writePointer += tempLine.Length-1;
			}
				
			return result;
		}
	}
	
	/// will do a bezier with up to 3 points
	public Vector3[] BezierC3(Vector3[] _points, int _nbPoints)
	{
		if(_points == null || _points.Length == 0 )
		{
			return null;
		}
		
		if(_points.Length == 1)
		{
			return _points;
		}
		
		if(_nbPoints < 2)
		{
			_nbPoints = 2;	
		}
		
		if(_points.Length == 2)
		{
			Vector3[] result = new Vector3[_nbPoints];
			result[0] = _points[0];
			result[_nbPoints-1] = _points[1];
			
			for(int i = 1; i < _nbPoints-1; i++)
			{
				// Inner points use i/(n-1), so the steps are evenly spaced up to the end point.
				result[i] = Vector3.Lerp(_points[0], _points[1], (float)i/(float)(_nbPoints-1));
			}
			
			return result;
		}
		
		if(_points.Length == 3)
		{
			Vector3[] result = new Vector3[_nbPoints];
			Vector3[] tempLine1 = BezierC3(new Vector3[] {_points[0], _points[1]}, _nbPoints);
			Vector3[] tempLine2 = BezierC3(new Vector3[] {_points[1], _points[2]}, _nbPoints);
			
			for(int i = 0; i < result.Length; i++)
			{
				// Quadratic Bezier built by blending between two linear lerps at the same
				// parameter, which runs from 0 on the first point to 1 on the last.
				result[i] = Vector3.Lerp(tempLine1[i], tempLine2[i], (float)i/(float)(_nbPoints-1));
			}
			
			return result;
		}
		
		return null;
	}
}
