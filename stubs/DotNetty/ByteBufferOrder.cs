// Stand-in for IByteBuffer.WithOrder, which the server calls and DotNetty 0.7.6 no longer has.
// DotNetty 0.7.6 buffers are big-endian, with little-endian twins of the multi-byte methods
// (ReadUnsignedShortLE, WriteUnsignedShortLE, ...). WithOrder(BigEndian) gives the buffer itself;
// WithOrder(LittleEndian) gives a view of the same buffer whose multi-byte reads and writes call
// the twins, and whose other members pass straight through.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace DotNetty.Buffers
{
    public static class ByteBufferOrderExtensions
    {
        public static IByteBuffer WithOrder(this IByteBuffer buffer, ByteOrder order)
        {
            if (order == ByteOrder.BigEndian || buffer is LittleEndianByteBuffer)
                return buffer;
            IByteBuffer view = DispatchProxy.Create<IByteBuffer, LittleEndianByteBuffer>();
            ((LittleEndianByteBuffer)(object)view).target = buffer;
            return view;
        }
    }

    public class LittleEndianByteBuffer : DispatchProxy
    {
        internal IByteBuffer target;

        protected override object Invoke(MethodInfo method, object[] args)
        {
            MethodInfo twin = method.Name.EndsWith("LE") ? null : typeof(IByteBuffer).GetMethod(method.Name + "LE", Array.ConvertAll(method.GetParameters(), p => p.ParameterType));
            object result;
            try
            {
                result = (twin ?? method).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            return ReferenceEquals(result, target) ? this : result;
        }
    }
}
