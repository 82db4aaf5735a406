using UnityEngine;

namespace Xft
{
    /// <summary>
    /// Xft库。 一些枚举的定义
    /// </summary>

    /// <summary>
    /// 特效显示类型
    /// </summary>
    public enum STYPE
    {
        /// <summary>
        /// 面片总是对准摄像机
        /// 类似粒子效果
        /// </summary>
        BILLBOARD,
        /// <summary>
        ///面片与自身的cache.up方向垂直
        /// </summary>
        BILLBOARD_SELF,
        /// <summary>
        /// 面片与Y轴垂直
        /// 不展现垂直的一面，类似地面上的影子
        /// </summary>
        XZ,
    }
    /// <summary>
    /// 特效延展类型
    /// </summary>
    public enum STRETCH_TYPE
    {
        /// <summary>
        /// 垂直延展
        /// </summary>
        Vertical,
        /// <summary>
        /// 横向延展
        /// </summary>
        Horizontal,
    }
    /// <summary>
    /// UV类型
    /// </summary>
    public enum UVTYPE
    {
        /// <summary>
        /// None is 0, the default for an unset field. Unity saves enums as integers, so reordering
        /// or inserting members changes what saved values mean.
        /// </summary>
        None,
        TextureSheetAnimation,
        Scroll
    }

    /// <summary>
    /// 特效类型
    /// </summary>
    public enum RSTYPE
    {
        /// <summary>
        /// NONE is 0, the value of an unassigned RSTYPE field.
        /// </summary>
        NONE,
        SIMPLE,
        CURVE,
    }
}
