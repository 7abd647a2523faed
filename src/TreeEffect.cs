/*
 * Fades a tree's leaves as the camera's view of the player, or the mouse pointer, comes close to
 * it, and runs its felling. OnWillRenderObject projects both onto a horizontal plane at the tree
 * and uses the nearer point to swap in a fading leaves material and set its alpha. DoFall makes
 * the trunk a physics body and pushes it over. It then fades the trunk, using FadeTree, and makes
 * the stump collectible. While it runs, the shared falling flag stops the proximity fade from
 * changing materials.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("Scripts/TreeEffect")]
public class TreeEffect : MonoBehaviour
{
    public GameObject treeStump;
    public GameObject treeTrunk;
    public AudioClip fallingSound;

    public Material[] trunkTransparentMaterials;
    public Material fadingLeavesMaterial;
    public int fadingLeavesQueue;

    public float timeBeforeFade = 3f;
    public float fadeRate = 0.5f;

    public float fallForce = 0.1f;

    public float fadeStartDistance = 2f;
    public float fadeEndDistance = 1f;
    public float maxFade     = 0.1f;
    public float verticalOffset = 1f;

    /// <summary>
    /// Horizontal distance from the tree to the nearer projected point, recomputed on each call of
    /// OnWillRenderObject.
    /// </summary>
    private float distance;

    private bool falling = false;

    public bool Falling { get { return falling; } }

    private Material normalLeavesMaterial;

    protected void Start()
    {
        if (!treeTrunk || !treeTrunk.renderer || !fadingLeavesMaterial)
            return;

        // Kept so the original leaves material can be restored and recognised by reference later.
        normalLeavesMaterial = treeTrunk.renderer.materials[0];
        fadingLeavesMaterial.renderQueue = fadingLeavesQueue;
    }

    protected void OnWillRenderObject()
    {
        if (!InterfaceStates.AllowedAction(InterfaceAction.SHOWGAMEGUI) || falling)
            return;

        // The plane sits verticalOffset above the tree's origin, so both rays are measured at that
        // height.
        Vector3 position = transform.position + Vector3.up * verticalOffset;
        Plane plane = new Plane(Vector3.up, position);

        Vector3 playerCameraDiff = Player.transform.position - Camera.main.transform.position;
        Ray cameraRay = new Ray(Camera.main.transform.position, playerCameraDiff);
        float cameraRayDistanceEnter = 0f;
        plane.Raycast(cameraRay, out cameraRayDistanceEnter);
        Vector3 cameraPlanePoint = cameraRay.GetPoint(cameraRayDistanceEnter);

        Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        float mouseRayDistanceEnter = 0f;
        plane.Raycast(mouseRay, out mouseRayDistanceEnter);
        Vector3 mousePlanePoint = mouseRay.GetPoint(mouseRayDistanceEnter);

        // The smaller horizontal distance from the tree to either point.
        distance = Mathf.Min(Vector3.Distance(cameraPlanePoint, position), Vector3.Distance(mousePlanePoint, position));
        // The fade only applies while MENUCLOSE is not an allowed action and the nearer point is
        // inside fadeStartDistance.
        if (!InterfaceStates.AllowedAction(InterfaceAction.MENUCLOSE) && distance < fadeStartDistance)
        {
            Material[] newMaterials = treeTrunk.renderer.materials;
            // Swapped in only when the leaves are not faded yet, so the renderer's copy of the
            // fading material is made once and reused while the fade lasts.
            if (newMaterials[0] == normalLeavesMaterial)
            {
                newMaterials[0] = fadingLeavesMaterial;
                treeTrunk.renderer.materials = newMaterials;
            }

            Color alphaColor = Color.white;
            // With maxFade 0.1, fadeEndDistance 1 and fadeStartDistance 2, a distance of 1.5 gives
            // 0.1 + 0.9 × 0.5 = 0.55. At 1 or less, alpha stays at 0.1.
            alphaColor.a = maxFade + (1f - maxFade) * Mathf.InverseLerp(fadeEndDistance, fadeStartDistance, distance);
            treeTrunk.renderer.materials[0].color = alphaColor;
        }
        else
        {
            Material[] newMaterials = treeTrunk.renderer.materials;
            newMaterials[0] = normalLeavesMaterial;
            treeTrunk.renderer.materials = newMaterials;
        }
    }

    public IEnumerator DoFall(bool destroyStump)
    {
        if (!treeStump || !treeTrunk || !treeTrunk.renderer)
            yield break;

        // Set first so OnWillRenderObject stops swapping leaf materials during the fall.
        falling = true;

        Material[] materials = treeTrunk.renderer.materials;
        materials[0] = normalLeavesMaterial;
        treeTrunk.renderer.materials = materials;

        treeTrunk.rigidbody.isKinematic = false;
        // The impulse follows the player's movement direction and is applied one unit above the
        // trunk's origin, so the trunk tips over instead of sliding.
        treeTrunk.rigidbody.AddForceAtPosition(Player.moveController.Direction * fallForce, treeTrunk.transform.position + Vector3.up, ForceMode.Impulse);

        if (fallingSound)
            AudioSource.PlayClipAtPoint(fallingSound, treeStump.transform.position);

        yield return new WaitForSeconds(timeBeforeFade);

        // Waits for the whole fade before the stump is changed and anything is destroyed.
        yield return StartCoroutine(FadeTree());

        ((SquareItem)treeStump.GetComponent(typeof(SquareItem))).collectible = true;
        // Removes this component before the trunk it refers to, so no later callback touches the
        // destroyed trunk.
        Destroy(this);
        Destroy(treeTrunk);
        if (destroyStump)
            Destroy(treeStump);
    }

    /// <summary>
    /// Swaps in the transparent materials and lowers their alpha from 1 by fadeRate per second.
    /// With the default 0.5 this takes about two seconds.
    /// </summary>
    public IEnumerator FadeTree()
    {
        treeTrunk.renderer.materials = trunkTransparentMaterials;
        Color alphaColor = Color.white;
        while (alphaColor.a > 0)
        {
            alphaColor.a -= Time.deltaTime * fadeRate;
            foreach (Material material in treeTrunk.renderer.materials)
                material.color = alphaColor;

            yield return 1;
        }
    }

    protected void OnDrawGizmosSelected()
    {
        Vector3 position = transform.position + Vector3.up * verticalOffset;
        // Scaling y to zero flattens the spheres into horizontal circles at the fade plane's
        // height.
        Gizmos.matrix = Matrix4x4.TRS(position, Quaternion.identity, new Vector3(1, 0, 1));

        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(Vector3.zero, fadeStartDistance);
        Gizmos.color = Color.blue * Color.gray;
        Gizmos.DrawWireSphere(Vector3.zero, fadeEndDistance);
    }
}
