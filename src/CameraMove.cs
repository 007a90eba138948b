/*
 * Shakes the camera's local position in short random steps after SetShake, and holds it at the
 * local origin otherwise.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    public static CameraMove _instance;

    Vector3 _currentPosition;
    float _shakeTime;
    bool _isShake;
    float _shakeCD = 0.002f;
    int _shakeCount = -1;
    void Awake()
    {
        _instance = this;
    }
    void Start()
    {
        _isShake = false;
        _currentPosition = transform.localPosition;
        // Integer Random.Range excludes 30, so 20 to 29; only Start and Init refill this count.
        _shakeCount = Random.Range(20, 30);
    }

    public void Init()
    {
        _isShake = false;
        transform.localPosition = new Vector3(0, 0, 0);
        _currentPosition = transform.localPosition;
        _shakeCount = Random.Range(20, 30);
    }

    public void SetShake() {
        _isShake = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (!_isShake) {
            transform.localPosition = new Vector3(0, 0, 0);
            return;
        }
        // One step each time more than _shakeCD seconds have passed, with the same offset on all
        // three axes. From 20, steps 1 to 18 move randomly and the 19th, reaching 1, returns to
        // base and ends the shake.
        if (_shakeTime + _shakeCD < Time.time && _shakeCount > 0)
        {
            _shakeCount--;
            float value = Random.Range(-0.06f, 0.06f);
            if (_shakeCount == 1)
            {
                value = 0;
                _isShake = false;
            }
            _shakeTime = Time.time;
            transform.localPosition = _currentPosition + Vector3.one * value;
        }
    }
}
