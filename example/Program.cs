/*
 * Runs a scene without its host. BuildScene lays out named GameObjects, then a
 * NormalRunSceneComponent is started and sent OnInit. Each console line is then read as a command:
 * click, touch, wait, end or particles. After every line the program prints the names of the
 * active objects, each Interactable's z position, z rotation and collider state, and the particle
 * systems' scaling modes. The loop stops when ReadLine returns null.
 */
using System;
using System.Linq;
using DG.Tweening;
using Microsoft.MixedReality.Toolkit.UI;
using Microsoft.MixedReality.Toolkit.Utilities;
using UnityEngine;
using VallezaFramework;
using Object = UnityEngine.Object;

/// <summary>
/// 启动：代替宿主运行场景
/// </summary>
public static class Program
{
    private const float FrameStep = 0.1f;

    public static void Main()
    {
        BuildScene();
        var scene = new NormalRunSceneComponent();
        scene.StartComponent();
        scene.SendEvent("OnInit");
        // The first pass uses "start", which matches no case, so the initial state is printed
        // before any input is read.
        for (string line = "start"; line != null; line = Console.ReadLine())
        {
            // Splits at the first space only, so names that contain spaces, such as "tx13-2 (1)",
            // stay whole in action[1].
            string[] action = line.Split(' ', 2);
            switch (action[0])
            {
                case "click": scene.GetEntity<Interactable>(action[1]).OnClick.Invoke(); break;
                case "touch": scene.GetEntity<Interactable>(action[1]).InteractableEvents[0].Receiver.OnTouchStart.Invoke(); break;
                case "wait": Wait(scene, float.Parse(action[1])); break;
                // The loop keeps reading after end, so commands given later still run against the
                // ended scene.
                case "end": scene.SendEvent("OnEnd"); scene.EndComponent(); break;
                case "particles": new ParticleSystemSceneComponent().SetZoomFollowParent(); break;
            }
            Console.WriteLine($"> {line}\nshown: {string.Join(", ", Object.FindObjectsOfType<Transform>(false).Select(t => t.name))}");
            foreach (Interactable valve in Object.FindObjectsOfType<Interactable>(true))
            {
                Console.WriteLine($"{valve.name}: z {valve.transform.localPosition.z}, turned z {valve.transform.localEulerAngles.z}, clickable {valve.gameObject.GetComponent<BoxCollider>().enabled}");
            }
            Console.WriteLine($"particle systems: {string.Join(", ", Object.FindObjectsOfType<ParticleSystem>(true).Select(p => p.scalingMode))}");
        }
    }

    public static void BuildScene()
    {
        // Clearing lets the scene be rebuilt, as each test does, without leaving old same-named
        // objects that a first-match lookup would find instead.
        Object.scene.Clear();
        foreach (string name in new[] { "TypeOfModelA", "TypeOfModelATarget", "hrq_fam01", "hrq_fam02", "guand_peij_1", "guand_peij_2", "guand_peij_3", "guand_peij_4" })
        {
            new GameObject(name);
        }
        foreach (string name in Enumerable.Range(1, 12).Select(i => "tx" + i).Concat(new[] { "FTSHRQ_poumian", "hrq_tian", "tx13-2", "tx13-3", "tx13-2 (1)", "tx13-2 (2)", "tx13-3 (1)", "tx14-1 (1)", "tx14-1 (30)", "tx14-mid" }))
        {
            new GameObject(name).SetActive(false);
        }
        foreach (string name in new[] { "hrq_fm_pj_4", "hrq_fm_pj_1" })
        {
            var valve = new GameObject(name, typeof(BoxCollider), typeof(MeshOutline), typeof(BoundingBox), typeof(Interactable));
            valve.transform.localPosition = new Vector3(0.00001074219f, 0.2647896f, 0.6889511f);
            valve.GetComponent<BoxCollider>().enabled = valve.GetComponent<MeshOutline>().enabled = valve.GetComponent<BoundingBox>().enabled = false;
        }
        new GameObject("Particle System", typeof(ParticleSystem)).SetActive(false);
    }

    public static void Wait(SceneComponent scene, float seconds)
    {
        // The frame count is recomputed from seconds / FrameStep and rounded half to even: 2 s
        // gives 20 frames, while 0.05 s gives 0.5, which rounds to 0 frames.
        for (int frame = 0; frame < Math.Round(seconds / FrameStep); frame++)
        {
            // Tweens step before tasks, so a tween started by a task callback first moves on the
            // next frame.
            DOTween.ManualUpdate(FrameStep, FrameStep);
            scene.UpdateTask(FrameStep);
        }
    }
}
