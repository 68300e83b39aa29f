#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SimulatorClientProto {

  /// <summary>
  ///GarbeNor Proto文件
  /// </summary>
  public enum BulletType {
    /// <summary>
    ///空
    /// </summary>
    [pbr::OriginalName("NONE")] None = 0,
    /// <summary>
    ///手枪子弹
    /// </summary>
    [pbr::OriginalName("BULLET")] Bullet = 1,
    /// <summary>
    ///小子弹
    /// </summary>
    [pbr::OriginalName("SMALL", PreferredAlias = false)] Small = 1,
    /// <summary>
    ///散弹枪子弹
    /// </summary>
    [pbr::OriginalName("GOLF")] Golf = 2,
    /// <summary>
    /// 大子弹
    /// </summary>
    [pbr::OriginalName("BIG", PreferredAlias = false)] Big = 2,
  }

}

#endregion Designer generated code
