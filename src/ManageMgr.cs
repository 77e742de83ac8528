using UnityEngine;

// AdsMgr 의 필드로만 쓰인다
public class ManageMgr : MonoBehaviour
{
}
