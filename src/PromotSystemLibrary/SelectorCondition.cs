/*
 * Base for conditions that prune a GameObjectSelector's results. CullResultWithResearch reruns the
 * search before calling CullResult, so culling works on fresh results; the base CullResult leaves
 * them unchanged.
 */
using UnityEngine;

namespace PromotSystemLibrary
{
    /// <summary>
    /// 目标选择器条件
    /// <para>
    /// 调用CullResultWithResearch函数时，先由目标选择器重新搜索，
    /// 然后调用CullResult函数，进行结果裁剪。若该类为基类，则不进行任何操作。
    /// </para>
    /// <para>
    /// 不会主动添加，需要手动添加并重写CullResult函数
    /// </para>
    /// </summary>
    [RequireComponent(typeof(GameObjectSelector))]
    public class SelectorCondition : MonoBehaviour
    {
        public GameObjectSelector targetSelector;

        public virtual void Reset()
        {
            // RequireComponent guarantees a selector on this object. An override of Reset that
            // skips base leaves targetSelector unset.
            targetSelector = gameObject.GetComponent<GameObjectSelector>();
        }

        [ContextMenu("Cull Result With Research")]
        public virtual void CullResultWithResearch()
        {
            targetSelector.SearchType();
            CullResult();
        }

        public virtual void CullResult()
        {
            
        }
    }
}
