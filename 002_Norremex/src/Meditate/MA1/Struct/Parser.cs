using System;
using System.Runtime.InteropServices;

namespace Norremex.Meditate.MA1.Struct
{
    /// <summary>
    /// Reinterprets raw bytes as floats and back in the machine's native byte order, without any
    /// numeric conversion.
    /// </summary>
    public class Parser
    {
        static public float[] parseByteArrayToFloatArray(byte[] bData)
        {
            // Each float takes four bytes and leftover bytes are dropped, so 10 bytes give 2
            // floats.
            float[] fData = new float[bData.Length / 4];

            // Allocate unmanaged memory the size of the array 
            IntPtr ptr = Marshal.AllocHGlobal(bData.Length);

            //Copy the array to unmanaged memory
            Marshal.Copy(bData, 0, ptr, bData.Length);

            //Copy the unmanaged array back to another managed array
            Marshal.Copy(ptr, fData, 0, fData.Length);

            Marshal.FreeHGlobal(ptr);
            
            return fData;
        }

        static public byte[] parseFloatArrayToByteArray(float[] fData)
        {
            // Always a multiple of four bytes, one group per float.
            byte[] bData = new byte[fData.Length * 4];

            // Allocate unmanaged memory the size of the array 
            IntPtr ptr = Marshal.AllocHGlobal(bData.Length);

            //Copy the array to unmanaged memory
            Marshal.Copy(fData, 0, ptr, fData.Length);

            //Copy the unmanaged array back to another managed array
            Marshal.Copy(ptr, bData, 0, bData.Length);

            Marshal.FreeHGlobal(ptr);

            return bData;
        }
        
    }
}
