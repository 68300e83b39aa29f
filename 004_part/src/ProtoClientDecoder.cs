/*
 * Pulls one framed packet out of a DotNetty buffer as a RecvProtoEvent. It skips to the first 0xF1
 * prefix byte and reads a ProtoClientHeader in place. Once header plus datalen bytes are readable,
 * it unmarshals the body into the type that ProtoDef maps the protoid to. On short data it returns
 * null with the reader left on the header, so a later call retries once more bytes arrive.
 */
using DotNetty.Buffers;
using System;

public static class ProtoClientDecoder
{
    public static RecvProtoEvent Decode(IByteBuffer input)
    {
        //如果数据长度太小无法解析则返回
        int headerlen = ProtoManager.GetPCHeaderLen();
        if (input.ReadableBytes < headerlen) return null;
        //如果报头不正确则返回
        input.MarkReaderIndex();
        // Bytes before the prefix are consumed for good; with no prefix the whole readable region
        // is dropped and the check below returns null.
        ReloacateHeader(ref input);
        if (input.ReadableBytes < headerlen)
            return null;
        input.MarkReaderIndex();
        //解析协议头
        ProtoClientHeader oProtoHeader = (ProtoClientHeader)ProtoManager.BytesToStruct(input.Array, input.ArrayOffset + input.ReaderIndex, typeof(ProtoClientHeader));
        ///如果数据长度不正确则返回等数据达到完整
        if (input.ReadableBytes < headerlen + oProtoHeader.datalen)
        {
            return null;
        }
        //解析协议体
        object protoData = null;
        Type type = ProtoDef.GetType(oProtoHeader.protoid);
        if (type == null)
        {
            protoData = null;
        }
        else
        {
            protoData = ProtoManager.BytesToStruct(input.Array, input.ArrayOffset + input.ReaderIndex + headerlen, type);
        }
        //跳过一组数据
        input.SkipBytes(headerlen + oProtoHeader.datalen);
        //生成事件
        RecvProtoEvent evt = new RecvProtoEvent(oProtoHeader.protoid);
        evt.header = oProtoHeader;
        evt.proto = protoData;
        return evt;
    }
    /// <summary>
    /// 遍历寻找定位缓存中的第一个报头
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    private static bool ReloacateHeader(ref IByteBuffer input)
    {
        int start = input.ArrayOffset + input.ReaderIndex;
        int len = input.ReadableBytes;
        for (int i = 0; i < len; i++)
        {
            if (input.Array[start + i] == 0xF1)
            {
                input.SkipBytes(i);
                return true;
            }
        }
        input.SkipBytes(len);
        return false;
    }


}
