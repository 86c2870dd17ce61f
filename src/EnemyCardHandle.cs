/*
 * Hovering shows the browse card for this transform and hides CardMesh. Leaving hides the browse
 * card, plays the zoom-out animation only if HideBrowseCard returns true, and shows the mesh
 * again. A disabled component ignores both events, and CardMesh must be set beforehand.
 */
using UnityEngine;
 

public class EnemyCardHandle : Chronicle.ScenePointerHandler
{
    public CardMesh CardMesh { get; set; }
     

    public override void OnPointerIn(ref RaycastHit hitInfo)
    {
        if (!enabled)
            return;

        CardBrowseMgr.Instance.ShowBrowseCard(transform);
        CardMesh.SetVisible(false);
        
    }

    public override void OnPointerOut(Vector3 position)
    {
        if (!enabled)
            return;
        bool ret= CardBrowseMgr.Instance.HideBrowseCard();

        if (ret)
        {
            CardMesh.PlayAnim("Card_InCheckPoint_ZoomOut");
        }
       
        CardMesh.SetVisible(true);
    }

   
}
