/*
 * Records this machine's component identifiers into a LicenseData and later reports which of them
 * differ from the stored ones. The Set methods take live values from FingerPrint and write them
 * under the hh0 to hh5 keys. The string getters read those keys back from the parent. Each
 * Has...Changed property calls FingerPrint again and compares the live value with the stored one.
 * Stored values must be written first, with SetHardwareIds or the individual setters; until then
 * the checks compare against whatever the parent returns for an unset key.
 */
using System;
using MiteRio.License.Constant;
using MiteRio.Hardware;

namespace MiteRio.License.Data
{
    public class HardwareInfo
    {
        LicenseData _parent;

        public HardwareInfo(LicenseData parent)
        {
            if(parent == null)
                throw new ArgumentNullException("parent");
            _parent = parent;
        }

        public void SetMotherBoardId()
        {
            _parent.SetInfo(LicenseKeyword.key_hardware_motherboard, FingerPrint.MotherboardId());
        }

        public void SetCPUId()
        {
            _parent.SetInfo(LicenseKeyword.key_hardware_cpu, FingerPrint.CPUId());
        }

        public void SetGraphicId()
        {
            _parent.SetInfo(LicenseKeyword.key_hardware_graphic, FingerPrint.GraphicId());
        }

        public void SetBIOSId()
        {
            _parent.SetInfo(LicenseKeyword.key_hardware_bios, FingerPrint.BIOSId());
        }

        public void SetDiskId()
        {
            _parent.SetInfo(LicenseKeyword.key_hardware_disk, FingerPrint.DiskId());
        }

        public void SetMacId()
        {
            _parent.SetInfo(LicenseKeyword.key_hardware_mac, FingerPrint.MACId());
        }
        /// <summary>
        /// Writes all six identifiers, each read fresh from FingerPrint, in a fixed order; if one
        /// FingerPrint call throws, the identifiers after it are not written.
        /// </summary>
        public void SetHardwareIds()
        {
            SetMacId();
            SetCPUId();
            SetGraphicId();
            SetMotherBoardId();
            SetDiskId();
            SetBIOSId();
        }


        /// <summary>
        /// These getters return what was stored, not the current hardware; use the Has...Changed
        /// properties for a live comparison.
        /// </summary>
        public string BIOSId()
        {
            string retVal;
            _parent.GetInfo(LicenseKeyword.key_hardware_bios, out retVal);
            return retVal;
        }
        public string CPUId()
        {
            string retVal;
            _parent.GetInfo(LicenseKeyword.key_hardware_cpu, out retVal);
            return retVal;
        }
        public string MotherboardId()
        {
            string retVal;
            _parent.GetInfo(LicenseKeyword.key_hardware_motherboard, out retVal);
            return retVal;
        }
        public string DiskId()
        {
            string retVal;
            _parent.GetInfo(LicenseKeyword.key_hardware_disk, out retVal);
            return retVal;
        }
        public string MACId()
        {
            string retVal;
            _parent.GetInfo(LicenseKeyword.key_hardware_mac, out retVal);
            return retVal;
        }
        public string GraphicId()
        {
            string retVal;
            _parent.GetInfo(LicenseKeyword.key_hardware_graphic, out retVal);
            return retVal;
        }

        /// <summary>
        /// String inequality compares by value: if the stored CPU id is "A" and FingerPrint now
        /// returns "B", this is true. A stored null compared with any non-null live id also counts
        /// as changed.
        /// </summary>
        public bool HasCPUChanged
        {
            get
            {
                if (FingerPrint.CPUId() != CPUId())
                {
                    return true;
                }
                return false;
            }
        }
        public bool HasMotherboardChanged
        {
            get
            {
                if (FingerPrint.MotherboardId() != MotherboardId())
                {
                    return true;
                }
                return false;
            }
        }
        public bool HasBiosChanged
        {
            get
            {
                if (FingerPrint.BIOSId() != BIOSId())
                {
                    return true;
                }
                return false;
            }
        }
        public bool HasDiskChanged
        {
            get
            {
                if (FingerPrint.DiskId() != DiskId())
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Each check queries the hardware again on every access, so reading all six checks costs
        /// six FingerPrint calls.
        /// </summary>
        public bool HasMACChanged
        {
            get
            {
                if (FingerPrint.MACId() != MACId())
                {
                    return true;
                }
                return false;
            }
        }
        public bool HasGraphicChanged
        {
            get
            {
                if (FingerPrint.GraphicId() != GraphicId())
                {
                    return true;
                }
                return false;
            }
        }
    }
}
