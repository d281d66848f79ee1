/*
 * Offers one call that makes every particle system in the scene scale with its parent transforms.
 */
using VallezaFramework;
using UnityEngine;

/// <summary>
/// 粒子系统场景组件
/// </summary>
public class ParticleSystemSceneComponent : SceneComponent
{
    public override void StartComponent()
    {
        
    }
    
    public override void EndComponent()
    {
        
    }

    /// <summary>
    /// 所有粒子系统设置跟随物体缩放
    /// </summary>
    public void SetZoomFollowParent()
    {
        foreach (ParticleSystem ps in DataFrameComponent.Hierarchy_GetAllObjectsInScene<ParticleSystem>())
        {
            // Hierarchy mode applies the full parent scale.
            ps.scalingMode = ParticleSystemScalingMode.Hierarchy;
        }
    }
}
