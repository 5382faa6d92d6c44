/*
 * Turns drag deltas into named messages. Each OnDrag call checks the delta against four axis
 * directions and, separately, against four quadrants, then sends the configured function name for
 * each match to a target object through Unity's SendMessage. Each direction pairs a function name
 * with a minimum length the movement must exceed, and an empty name turns that direction off.
 */
using System;
using UnityEngine;

public class DragEx : MonoBehaviour
{
	public GameObject m_Target;

	public string m_FunctionNameQuadrand1;	// 第一象限
	public float 	m_fQuadrand1Length;
	public string m_FunctionNameQuadrand2;	// 第二象限
	public float 	m_fQuadrand2Length;
	public string m_FunctionNameQuadrand3;	// 第三象限
	public float 	m_fQuadrand3Length;
	public string m_FunctionNameQuadrand4;	// 第四象限
	public float 	m_fQuadrand4Length;

	public string m_FunctionNameXAxisPositive;	// X轴正向
	public float 	m_fXAxisPositiveLength;
	public string m_FunctionNameXAxisNegative;	// X轴负向
	public float 	m_fXAxisNegativeLength;

	public string m_FunctionNameYAxisPositive;	// Y轴正向
	public float 	m_fYAxisPositiveLength;
	public string m_FunctionNameYAxisNegative;	// Y轴负向
	public float 	m_fYAxisNegativeLength;

	public bool includeChildren = false;	// 是否包含子级对象

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// At most one axis message and at most one quadrant message go out per call, and both can go
	/// out together. The axis checks run in the order +X, -X, +Y, -Y, so with a zero +X threshold a
	/// delta of (5, 30) sends only the +X name, even though Y is larger. A delta with a zero
	/// component matches no quadrant.
	/// </summary>
	void OnDrag(Vector2 delta)
	{
		// 上下左右,正常方向拖动
		if (0 < delta.x && Math.Abs(delta.x) > m_fXAxisPositiveLength)
		{
			send(m_FunctionNameXAxisPositive, delta);
		}
		else if (0 > delta.x && Math.Abs(delta.x) > m_fXAxisNegativeLength)
		{
			send(m_FunctionNameXAxisNegative, delta);
		}
		else if (0 < delta.y && Math.Abs(delta.y) > m_fYAxisPositiveLength)
		{
			send(m_FunctionNameYAxisPositive, delta);
		}
		else if (0 > delta.y && Math.Abs(delta.y) > m_fYAxisNegativeLength)
		{
			send(m_FunctionNameYAxisNegative, delta);
		}


		// 四个象限
		if (0 < delta.x && 0 < delta.y && Length(delta) > m_fQuadrand1Length)
		{
			send(m_FunctionNameQuadrand1, delta);
		}
		else if (0 > delta.x && 0 < delta.y && Length(delta) > m_fQuadrand2Length )
		{
			send(m_FunctionNameQuadrand2, delta);
		}
		else if (0 > delta.x && 0 > delta.y && Length(delta) > m_fQuadrand3Length )
		{
			send(m_FunctionNameQuadrand3, delta);
		}
		else if (0 < delta.x && 0 > delta.y && Length(delta) > m_fQuadrand4Length )
		{
			send(m_FunctionNameQuadrand4, delta);
		}
	}

	double Length(Vector2 delta)
	{
		// Euclidean length, so (3, 4) gives 5. It is compared with strict greater-than against
		// each quadrant's threshold.
		return Math.Sqrt(delta.x * delta.x + delta.y * delta.y);
	}
	void send(string pFunctionName, object delta)
	{
		if (string.IsNullOrEmpty(pFunctionName))
			return;

		// 如果没指定接收者，就发送给自己
		if(null == m_Target)
			m_Target = gameObject;

		if(includeChildren)
		{
			// GetComponentsInChildren includes the target itself, so the target gets the message
			// as well as its active descendants.
			Transform[] targets = m_Target.GetComponentsInChildren<Transform>();
			foreach (Transform child in targets)
			{
				child.gameObject.SendMessage(pFunctionName, delta, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			m_Target.SendMessage(pFunctionName, delta, SendMessageOptions.DontRequireReceiver);
		}
	}
}
