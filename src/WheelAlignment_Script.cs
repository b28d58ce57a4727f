/*
 * Keeps a visible wheel mesh matched to its WheelCollider. Each frame it raycasts down from the
 * collider centre, placing the mesh at the contact point plus the radius, or at full suspension
 * extension when nothing is hit. It then rotates the mesh by the collider's orientation, steer
 * angle and accumulated spin, and spawns the slip prefab when sideways slip exceeds 2.
 */
using UnityEngine;

[System.Serializable]
public class WheelAlignment_Script : MonoBehaviour
{

    public WheelCollider CorrespondingCollider;
    public GameObject SlipPrefab;
    private float RotationValue = 0.0f;

    public virtual void Start()
    {	
        Vector3 _tempLocalEulerAngles = transform.localEulerAngles;
        _tempLocalEulerAngles.y = 0;
        transform.localEulerAngles = _tempLocalEulerAngles;

    }

    public virtual void Update()
    {
      RaycastHit hit = new RaycastHit();
        // Work out the stop position from the current position.
        Vector3 stopPosition = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
        if (Physics.Raycast(stopPosition, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius))
        {
            transform.position = hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
        }
        else
        {

            transform.position = stopPosition - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance);
        }

        transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, 0.0f);
        // rpm x 6 is degrees per second (360 / 60), so 100 rpm spins the mesh 600 degrees per
        // second.
        RotationValue += CorrespondingCollider.rpm * (6.0f) * Time.deltaTime;
        
        WheelHit CorrespondingGroundHit = new WheelHit();
        CorrespondingCollider.GetGroundHit(out CorrespondingGroundHit);

        if ((Mathf.Abs(CorrespondingGroundHit.sidewaysSlip) > 2.0f) && SlipPrefab)
        {
            Instantiate(SlipPrefab, CorrespondingGroundHit.point, Quaternion.identity);
        }
    }
}
