/*
 * Places this object at a random local offset when it starts, and picks a new offset whenever it
 * sits exactly at the origin.
 */
using UnityEngine;

public class PockBallMonPosRotate : MonoBehaviour
{
    [SerializeField] int monType;

    [SerializeField] Transform target;

    public int posSpd = 100;
    Transform trnsf;
    public Vector3 initVec3 = new Vector3(50, 100);

    private bool tObjZero = false;

    //===============================
    // 초기 셋팅
    void Awake()
    {
        trnsf = transform;
        target = GameManager.gm.PocketballTarget();
    }

    void Start()
    {
        int upDown = Random.Range(0, 100);
        // With e = 90, and since int Random.Range excludes the maximum, monType 1 gets x and y in
        // -85..84 and every other type gets -105..104.
        int e = 90;
        if (upDown < 50)
        {
            if (monType == 1)
            {
                initVec3 = new Vector3(Random.Range(-e + 5, e - 5), Random.Range(-e + 5, e - 5), 0);
            }
            else
            {
                initVec3 = new Vector3(Random.Range(-e - 15, e + 15), Random.Range(-e - 15, e + 15), 0);                
            }
        }
        else
        {
            if (monType == 1)
            {
                initVec3 = new Vector3(Random.Range(-e + 5, e - 5), Random.Range(-e + 5, e - 5), 0);
            }
            else
            {
                initVec3 = new Vector3(Random.Range(-e - 15, e + 15), Random.Range(-e - 15, e + 15), 0);
            }
        }
        trnsf.localPosition = initVec3;
        trnsf.localScale = Vector3.one;
    }

    void Update()
    {
        // Whenever the local position is exactly zero, including a (0, 0) roll, Start runs again
        // and picks a new offset.
        if (transform.localPosition == Vector3.zero) Start();
    }
}
