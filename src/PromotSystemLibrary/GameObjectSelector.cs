/*
 * Editor helper that gathers components under the listed roots into results, where conditions such
 * as SelectorCondition can cull them. GetFileName strips a path down to its last segment.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using ExtensityMethodLibrary;
namespace PromotSystemLibrary
{
    /// <summary>
    /// Selector
    /// <para> 
    /// 物体选择器，通过添加到场景物体根节点下，调用 SearchType() 方法，
    /// 获取该物体根节点下特定类型的子物体结果。
    /// </para>
    /// </summary>
    public class GameObjectSelector : MonoBehaviour
    {
        /// <summary>
        /// 选择源，结果将从该物体的子物体上获取
        /// </summary>
        public List<Transform> roots = new List<Transform>();

        /// <summary>
        /// 物体类型名
        /// </summary>
        public string targetTypeName = "Transform";

        /// <summary>
        /// 结果
        /// </summary>
        public List<Component> results = new List<Component>();

        /// <summary>
        /// 搜索时是否包含非激活状态子物体
        /// </summary>
        public bool includeInactive = true;

        public void Reset()
        {
            // Unity calls Reset when the component is added or reset, so each call appends this
            // transform again and roots can end up holding it twice.
            roots.Add(transform);
        }

        [ContextMenu("SearchType")]
        public void SearchType()
        {
            if(roots == null)
            {
                return;
            }

            // Results are cleared first, so each search replaces the previous one, with hits from
            // every root appended in roots order.
            results.Clear();
            for (int i = 0; i < roots.Count; i++)
            {
                results.AddRange(roots[i].gameObject.GetComponentsInChildren(targetTypeName, includeInactive));
            }

        }

        public static List<T> GetSelectedTypeObject<T>() where T : Object
        {
            List<T> result = new List<T>();

            return result;
        }

        /// <summary>
        /// A '/' anywhere takes priority, so "a\b/c" gives "c" while "a/b\c" gives "b\c". A string
        /// with neither separator comes back unchanged.
        /// </summary>
        static string GetFileName(string source)
        {
            // 去除路径前部分
            if (source.LastIndexOf("/") != -1)
            {
                source = source.Substring(source.LastIndexOf("/") + 1);
            }
            else if (source.LastIndexOf("\\") != -1)
            {
                source = source.Substring(source.LastIndexOf("\\") + 1);
            }
            return source;
        }
    }
}
