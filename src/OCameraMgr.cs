using System.Collections;
using UnityEngine;

/// <summary>
/// Camera effects: CameraShake jolts the camera by up to the intensity, which falls by the decay each
/// frame, then puts the camera back where it was.
/// </summary>
public class OCameraMgr : Singleton<OCameraMgr>
{
    public void CameraShake(float intensity, float decay, Camera camera)
    {
        StartCoroutine(Shake(intensity, decay, camera));
    }

    IEnumerator Shake(float intensity, float decay, Camera camera)
    {
        Vector3 origin = camera.transform.localPosition;
        while (intensity > 0)
        {
            camera.transform.localPosition = origin + new Vector3(Random.Range(-intensity, intensity), Random.Range(-intensity, intensity), 0);
            intensity -= decay;
            yield return null;
        }
        camera.transform.localPosition = origin;
    }
}
