/*
 * 脚本的using指令里出现、但没有用到任何内容的命名空间：
 * Message 为本界面自己的命名空间；System.Windows.Controls 出现在链接进来的 001 协议文件中。
 */
namespace Message
{
}

namespace System.Windows.Controls
{
}
