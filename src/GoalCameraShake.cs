using UnityEngine;

public class GoalCameraShake : MonoBehaviour
{
    public static GoalCameraShake _instance;
    private void Awake()
    {
        _instance=this;
    }
    private Vector3 _currentPosition;//记录初始位置
    private float _shakeTime;//震动时间
    private bool _isShake;//是否震动
    /// <summary>
    /// Minimum seconds between two shake offsets.
    /// </summary>
    private float _shakeCD = 0.002f;//震动间隔时间
    private int _shakeCount =-1;//震动次数
    // Start is called before the first frame update
    void Start()
    {
        _isShake=false;
        _currentPosition=transform.localPosition;
        // Each shake runs for a random 20 to 29 steps (the int Range excludes 30).
        _shakeCount = Random.Range(20,30);
    }
    public void Init()
    {
        _isShake = false;
        transform.localPosition=new Vector3(0,0,0);
        _currentPosition = transform.localPosition;
        _shakeCount = Random.Range(20, 30);
    }

    public void SetShake()
    {
        _isShake = true;
        // A new shake gets a full count, so one started without Init still ends back in place.
        _shakeCount = Random.Range(20, 30);
    }

    // Update is called once per frame
    void Update()
    {
        // When idle the camera is pinned to the local origin every frame.
        if (!_isShake) { transform.localPosition = new Vector3(0, 0, 0); return; }
        if (_shakeTime + _shakeCD < Time.time && _shakeCount>0)
        {
            _shakeCount--;
            float _camerashake = Random.Range(-0.1f, 0.1f);
            // The shake stops one step early, with zero offset, so the camera ends on its starting
            // position.
            if (_shakeCount == 1)
            {
                _camerashake = 0;_isShake=false;
            }
            _shakeTime = Time.time;
            // The same offset is applied to all three axes, shifting the camera diagonally.
            transform.localPosition = _currentPosition + Vector3.one * _camerashake;
        }
    }
}
