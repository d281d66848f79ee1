/*
 * Drives a two-step guided animation on a cutaway model. On init it swaps the full model for the
 * sectioned one and makes hrq_fm_pj_4 pressable. Pressing it spins and slides the part, shows a
 * timed series of entities, and at 16 s makes hrq_fm_pj_1 pressable, which runs a similar
 * sequence. OnEnd undoes this: it restores the models, disarms both parts, cancels every named
 * task, releases the shown entities and resets positions.
 */
using VallezaFramework;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using Microsoft.MixedReality.Toolkit.UI;

/// <summary>
/// 整体运行场景
/// </summary>
public class NormalRunSceneComponent : SceneComponent
{
    /// <summary>
    /// Cached in StartComponent, then tweened by the click handlers and repositioned by OnEnd, so
    /// StartComponent must run before either.
    /// </summary>
    private Transform hrq_fm_pj_4;
    private Transform hrq_fm_pj_1;
    
    public override void StartComponent()
    {
        hrq_fm_pj_4 = GetEntity<Transform>("hrq_fm_pj_4");
        hrq_fm_pj_1 = GetEntity<Transform>("hrq_fm_pj_1");
    }
    
    [AddListenerEvent]
    public async void OnInit()
    {
        // Hides the whole model and shows the sectioned one; OnEnd makes the reverse two calls.
        DisplayEntity(false, "TypeOfModelA", "TypeOfModelATarget");
        DisplayEntity(true, "FTSHRQ_poumian", "hrq_tian");
        Onhrq_fm_pj_4Enable();
    }

    private void Onhrq_fm_pj_4Enable()
    {
        // Collider, outline and bounding box together make the part hittable and mark it as the
        // next thing to press.
        GetEntity<BoxCollider>("hrq_fm_pj_4").enabled = true;
        GetEntity<Microsoft.MixedReality.Toolkit.Utilities.MeshOutline>("hrq_fm_pj_4").enabled = true;
        GetEntity<BoundingBox>("hrq_fm_pj_4").enabled = true;
        // The handler goes on both the click event and the touch receiver of the first
        // interactable event, so a pointer click and a direct touch each start the sequence; that
        // receiver must be an InteractableOnTouchReceiver for the next line to work.
        GetEntity<Interactable>("hrq_fm_pj_4").OnClick.AddListener(Onhrq_fm_pj_4Click);
        (GetEntity<Interactable>("hrq_fm_pj_4").InteractableEvents[0].Receiver as InteractableOnTouchReceiver).OnTouchStart.AddListener(Onhrq_fm_pj_4Click);
    }

    private async void Onhrq_fm_pj_4Click()
    {
        // Disarming and removing both listeners first makes this handler one-shot, so a second
        // press cannot restart the tweens or queue the tasks again.
        GetEntity<BoxCollider>("hrq_fm_pj_4").enabled = false;
        GetEntity<Microsoft.MixedReality.Toolkit.Utilities.MeshOutline>("hrq_fm_pj_4").enabled = false;
        GetEntity<BoundingBox>("hrq_fm_pj_4").enabled = false;
        GetEntity<Interactable>("hrq_fm_pj_4").OnClick.RemoveListener(Onhrq_fm_pj_4Click);
        (GetEntity<Interactable>("hrq_fm_pj_4").InteractableEvents[0].Receiver as InteractableOnTouchReceiver).OnTouchStart.RemoveListener(Onhrq_fm_pj_4Click);

        // With FastBeyond360, a z target of -720 plays as two full turns over 2 s instead of
        // collapsing to no turn; meanwhile the part slides to local z 0.839.
        hrq_fm_pj_4.DOLocalRotate(new Vector3(0, 0, -720), 2, RotateMode.FastBeyond360);
        hrq_fm_pj_4.DOLocalMoveZ(0.839f, 2);

        // The first step is due at 2, matching the 2 s tweens, so parts are swapped once the
        // motion ends; OnEnd deletes these tasks by these exact names, so a renamed task must be
        // renamed there too.
        AddTask("Onhrq_fm_pj_4Click1", 2f, 1,null, null, () =>
        {
            // The first argument is the group key that OnEnd later passes to EntityReleaseProcess
            // to release what was shown or hidden here.
            EntityFrameComponent.Instance.DisplayEntity("Onhrq_fm_pj_4Click",false, "hrq_fam01", "guand_peij_3", "guand_peij_1");
            EntityFrameComponent.Instance.DisplayEntity("Onhrq_fm_pj_4Click",true, "tx1", "tx2", "tx13-2");
        });

        AddTask("Onhrq_fm_pj_4Click2", 3f, 1, null, null, () =>
        {
            EntityFrameComponent.Instance.DisplayEntity("Onhrq_fm_pj_4Click",true, "tx3");
        });

        AddTask("Onhrq_fm_pj_4Click3", 7.5f, 1, null, null, () =>
        {
            EntityFrameComponent.Instance.DisplayEntity("Onhrq_fm_pj_1Click", true, "tx4", "tx13-3", "tx13-2 (2)", "tx13-3 (1)");
        });

        AddTask("Onhrq_fm_pj_4Click4", 14f, 1, null, null, () =>
        {
            EntityFrameComponent.Instance.DisplayEntity("Onhrq_fm_pj_1Click", true, "tx5", "tx6");
        });

        AddTask("Onhrq_fm_pj_4Click5", 14.5f, 1, null, null, () =>
        {
            EntityFrameComponent.Instance.DisplayEntity("Onhrq_fm_pj_1Click", true, "tx7", "tx13-2 (1)");
        });

        AddTask("Onhrq_fm_pj_4Click6", 16f, 1, null, null, () =>
        {
            // Arming hrq_fm_pj_1 only at the end of this sequence fixes the order: the second part
            // cannot be pressed until the first has run for 16 s.
            Onhrq_fm_pj_1Enable();
        });
    }

    private void Onhrq_fm_pj_1Enable()
    {
        GetEntity<BoxCollider>("hrq_fm_pj_1").enabled = true;
        GetEntity<Microsoft.MixedReality.Toolkit.Utilities.MeshOutline>("hrq_fm_pj_1").enabled = true;
        GetEntity<BoundingBox>("hrq_fm_pj_1").enabled = true;
        GetEntity<Interactable>("hrq_fm_pj_1").OnClick.AddListener(Onhrq_fm_pj_1Click);
        (GetEntity<Interactable>("hrq_fm_pj_1").InteractableEvents[0].Receiver as InteractableOnTouchReceiver).OnTouchStart.AddListener(Onhrq_fm_pj_1Click);
    }

    /// <summary>
    /// Same pattern as the hrq_fm_pj_4 handler: disarm and unhook for one-shot use, spin and slide
    /// for 2 s, then reveal entities at 2, 3.3, 3.8 and 18.8.
    /// </summary>
    private async void Onhrq_fm_pj_1Click()
    {
        GetEntity<BoxCollider>("hrq_fm_pj_1").enabled = false;
        GetEntity<Microsoft.MixedReality.Toolkit.Utilities.MeshOutline>("hrq_fm_pj_1").enabled = false;
        GetEntity<BoundingBox>("hrq_fm_pj_1").enabled = false;
        GetEntity<Interactable>("hrq_fm_pj_1").OnClick.RemoveListener(Onhrq_fm_pj_1Click);
        (GetEntity<Interactable>("hrq_fm_pj_1").InteractableEvents[0].Receiver as InteractableOnTouchReceiver).OnTouchStart.RemoveListener(Onhrq_fm_pj_1Click);

        hrq_fm_pj_1.DOLocalRotate(new Vector3(0, 0, -720), 2, RotateMode.FastBeyond360);
        hrq_fm_pj_1.DOLocalMoveZ(0.839f, 2);

        AddTask("Onhrq_fm_pj_1Click1", 2, 1, null, null, () =>
        {
            EntityFrameComponent.Instance.DisplayEntity("Onhrq_fm_pj_1Click",false, "hrq_fam02", "guand_peij_4", "guand_peij_2");
            EntityFrameComponent.Instance.DisplayEntity("Onhrq_fm_pj_1Click",true, "tx8", "tx14-1 (30)");
        });

        AddTask("Onhrq_fm_pj_1Click2", 3.3f, 1, null, null, () =>
        {
            EntityFrameComponent.Instance.DisplayEntity("Onhrq_fm_pj_1Click",true, "tx9");
        });

        AddTask("Onhrq_fm_pj_1Click3", 3.8f, 1, null, null, () =>
        {
            EntityFrameComponent.Instance.DisplayEntity("Onhrq_fm_pj_1Click",true, "tx10", "tx11", "tx14-mid");
        });

        AddTask("Onhrq_fm_pj_1Click4", 18.8f, 1, null, null, () =>
        {
            EntityFrameComponent.Instance.DisplayEntity("Onhrq_fm_pj_1Click",true, "tx12", "tx14-1 (1)");
        });
    }
    
    public override void EndComponent()
    {
        
    }
    
    [AddListenerEvent]
    void OnEnd()
    {
        DisplayEntity(true, "TypeOfModelA", "TypeOfModelATarget");
        DisplayEntity(false, "FTSHRQ_poumian", "hrq_tian");

        // Both parts are disarmed and unhooked whether or not they were armed; removing a listener
        // that was never added does nothing on a UnityEvent.
        GetEntity<BoxCollider>("hrq_fm_pj_1").enabled = false;
        GetEntity<Microsoft.MixedReality.Toolkit.Utilities.MeshOutline>("hrq_fm_pj_1").enabled = false;
        GetEntity<BoundingBox>("hrq_fm_pj_1").enabled = false;
        GetEntity<Interactable>("hrq_fm_pj_1").OnClick.RemoveListener(Onhrq_fm_pj_1Click);
        (GetEntity<Interactable>("hrq_fm_pj_1").InteractableEvents[0].Receiver as InteractableOnTouchReceiver).OnTouchStart.RemoveListener(Onhrq_fm_pj_1Click);

        GetEntity<BoxCollider>("hrq_fm_pj_4").enabled = false;
        GetEntity<Microsoft.MixedReality.Toolkit.Utilities.MeshOutline>("hrq_fm_pj_4").enabled = false;
        GetEntity<BoundingBox>("hrq_fm_pj_4").enabled = false;
        GetEntity<Interactable>("hrq_fm_pj_4").OnClick.RemoveListener(Onhrq_fm_pj_4Click);
        (GetEntity<Interactable>("hrq_fm_pj_4").InteractableEvents[0].Receiver as InteractableOnTouchReceiver).OnTouchStart.RemoveListener(Onhrq_fm_pj_4Click);

        // Deletes by name each of the ten steps queued by the two click handlers.
        DeleteTask("Onhrq_fm_pj_1Click1");
        DeleteTask("Onhrq_fm_pj_1Click2");
        DeleteTask("Onhrq_fm_pj_1Click3");
        DeleteTask("Onhrq_fm_pj_1Click4");
        DeleteTask("Onhrq_fm_pj_4Click1");
        DeleteTask("Onhrq_fm_pj_4Click2");
        DeleteTask("Onhrq_fm_pj_4Click3");
        DeleteTask("Onhrq_fm_pj_4Click4");
        DeleteTask("Onhrq_fm_pj_4Click5");
        DeleteTask("Onhrq_fm_pj_4Click6");

        EntityFrameComponent.Instance.EntityReleaseProcess("Onhrq_fm_pj_1Click");
        EntityFrameComponent.Instance.EntityReleaseProcess("Onhrq_fm_pj_4Click");

        // Both parts go back to the same local position; only position is set here, rotation stays
        // as the tween left it.
        hrq_fm_pj_4.transform.localPosition = new Vector3(0.00001074219f, 0.2647896f, 0.6889511f);
        hrq_fm_pj_1.transform.localPosition = new Vector3(0.00001074219f, 0.2647896f, 0.6889511f);
    }
}
