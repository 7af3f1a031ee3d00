/*
 * Keeps the orthographic camera on the bullet and publishes itself and its Camera through
 * GlobalData in Awake. Each Enterframe call eases the zoom toward 5 + (bulletY - 4)/1.5 and the
 * camera y toward bulletY - 2 minus the extra zoom, then clamps both.
 */
using UnityEngine;

public class StageCameraHandler : MonoBehaviour {

    private Camera _camera;
    private float _oriCameraOrtho;
    private Vector2 _velocity;

    public float Margin;
    public float Smoothing;
    public float ZoomSpeed;

    public UnityStandardAssets.ImageEffects.BloomOptimized bloomFilter;

    void Awake()
    {
        _camera = GetComponent<Camera>();
        _oriCameraOrtho = 5f;
        GlobalData.camera = _camera;
        GlobalData.stageCamera = this;
        _camera.orthographicSize = _oriCameraOrtho;
    }

    public void Enterframe()
    {
        float targetCameraPosY = transform.position.y;
        float targetZoomOrtho = _camera.orthographicSize;

        //카메라 줌 인, 줌 아웃 동작
        //상승 중 일 때 
        if (targetZoomOrtho <= _oriCameraOrtho + ((GlobalData.bullet.transform.position.y - 4) / 1.5f))
        {
            targetZoomOrtho = Mathf.SmoothDamp(targetZoomOrtho, _oriCameraOrtho + ((GlobalData.bullet.transform.position.y - 4) / 1.5f),
                                                ref _velocity.x, (ZoomSpeed / 10f));
        }
        else//하강 중 일 때 
        {
            targetZoomOrtho = Mathf.SmoothDamp(targetZoomOrtho, _oriCameraOrtho + ((GlobalData.bullet.transform.position.y - 4) / 1.5f),
                                               ref _velocity.x, ZoomSpeed * 10);
        }

        //새 카메라 y좌표 계산
        //최대 높이 까지만 카메라 이동
        targetCameraPosY = Mathf.SmoothDamp(targetCameraPosY, GlobalData.bullet.transform.position.y - 2 - (targetZoomOrtho - _oriCameraOrtho),
                ref _velocity.y, Smoothing / 10f);

        // y is held between the extra zoom (zoom - 5) and 19, using the zoom value from before the
        // size clamp below.
        if (targetCameraPosY >= (19))
        {
            targetCameraPosY = 19;
        }
        else if (targetCameraPosY <= ((targetZoomOrtho - _oriCameraOrtho)))
        {
            targetCameraPosY = (targetZoomOrtho - _oriCameraOrtho);
        }
        transform.position = new Vector3(transform.position.x, targetCameraPosY, transform.position.z);

        //카메라 줌(visualFOV) 제한
        //최대 20, 최소 5
        if (targetZoomOrtho <= _oriCameraOrtho)
        {
            targetZoomOrtho = _oriCameraOrtho;
        }
        else if (targetZoomOrtho >= (20))
        {
            targetZoomOrtho = (20);
        }
        _camera.orthographicSize = targetZoomOrtho;
    }

    /// <summary>
    /// Empty here; an overriding type may react to the new level index.
    /// </summary>
    public virtual void changeLevel(int index)
    {
    }
}
