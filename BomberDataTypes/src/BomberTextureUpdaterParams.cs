/*
 * Extends SwitchTextureUpdaterParams with a second texture-name list and a frame length in
 * milliseconds. The parameterless constructor leaves these null and 0.
 */
using Microsoft.Xna.Framework;
using PlatformBaseDataTypes;

namespace BomberDataTypes
{
    public class BomberTextureUpdaterParams : SwitchTextureUpdaterParams
    {

        public string[] TexNameFirstNoDropList;
        public int FrameLengthMs;
        public BomberTextureUpdaterParams()
        {
        }
        public BomberTextureUpdaterParams(string[] a_texNameFirstList, string[] a_texNameFirstNoDropList, int a_frameLengthMs)
            : base(a_texNameFirstList)
        {
            this.TexNameFirstNoDropList = a_texNameFirstNoDropList;
            this.FrameLengthMs = a_frameLengthMs;
        }
    }
}
