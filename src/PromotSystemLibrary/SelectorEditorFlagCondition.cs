using UnityEngine;

namespace PromotSystemLibrary
{
    /// <summary>
    /// 物体剔除条件
    /// </summary>
    public class SelectorEditorFlagCondition : SelectorCondition
    {
        
    }
}
