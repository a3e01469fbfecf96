/*
 * Creates a semi-transparent sprite copy of this ship and, each frame, moves it a fraction of the
 * remaining gap toward the ship so it trails behind with easing. The fraction depends on
 * Player.instance's current speed input.
 */
using UnityEngine;

public class ShipGhost : MonoBehaviour
{
    GameObject Ghost;
    public float AlphaValue = 0.5f;
    public float DistancePercentageFast = 0.3f;
    public float DistancePercentageNormal = 0.3f;
    public float DistancePercentageSlow = 0.3f;
    void Start()
    {
        // The ghost is a separate root object, so the ship's movement does not carry it along and
        // OnDestroy must remove it.
        Ghost = new GameObject("Ghost", typeof(SpriteRenderer));
        var g_sr = Ghost.GetComponent<SpriteRenderer>();
        var m_sr = gameObject.GetComponent<SpriteRenderer>();
        g_sr.transform.position = gameObject.transform.position;
        g_sr.transform.rotation = gameObject.transform.rotation;
        g_sr.transform.localScale = gameObject.transform.localScale;
        Color c = m_sr.color;
        g_sr.sprite = m_sr.sprite;
        g_sr.color = new Color(c.r,c.g,c.b,AlphaValue);
    }

    // Update is called once per frame
    void Update()
    {
        float DistancePercentage;
        switch (Player.instance.CurrentSpeedInput)
        {
            case (ShipSpeed.FAST):
                DistancePercentage = DistancePercentageFast;
                break;
            case (ShipSpeed.NORMAL):
                DistancePercentage = DistancePercentageNormal;
                break;
            case (ShipSpeed.SLOW):
                DistancePercentage = DistancePercentageSlow;
                break;
            default:
                throw new System.ArgumentOutOfRangeException();
        }

        float Distance = Vector2.Distance(Ghost.transform.position, transform.position);

        // Multiplying the gap by the percentage closes a fixed share each frame: at 0.3 a gap of
        // 10 units shrinks to 7, then 4.9, so the ghost approaches the ship but never quite
        // reaches it.
        float speed = Distance * DistancePercentage;

        var ghostPos = Ghost.transform.position;
        Vector3 dir = (transform.position - ghostPos).normalized;
        Ghost.transform.position += dir * speed;
    }

    public void HideGhostOnExplosion()
    {
        Ghost.SetActive(false);
    }

    private void OnDestroy()
    {
        Destroy(Ghost);
    }

}
