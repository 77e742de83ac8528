using UnityEngine;

/// <summary>
/// 다이아 획득 연출
/// </summary>
public class GetDiaEfc : MonoBehaviour
{
	public float fEfcTime = 1.0f;

	public void SetBasePosition(Vector3 pos)
	{
		transform.localPosition = pos;
	}

	/// <summary>
	/// 연출을 보여주고 그 길이(초)를 돌려준다
	/// </summary>
	public float PlayDiaEffect()
	{
		gameObject.SetActive(true);
		Debug.Log("[" + name + "] plays at " + transform.localPosition);
		return fEfcTime;
	}
}
