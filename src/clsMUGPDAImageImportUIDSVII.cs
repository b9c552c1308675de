/*
 * Implements the clsIFImportUI interface explicitly, so its members can only be reached through a
 * clsIFImportUI reference. Callers first set connection, credential and identifier strings and
 * flags through the properties, then call Display. Display copies those settings onto a new
 * frmImageImport and shows it. When ReturnImageByteArrayToCaller is true and the form reports
 * success, the form's image bytes and image type are copied back, where ImageByteArray and
 * ImageType can read them. The finger-related members and KeepAlive keep no state: their getters
 * return fixed values and their setters discard input.
 */
using MUGPDAIFImportUI;

namespace MUGPDAImageImportUIDSVII
{
    public class clsMUGPDAImageImportUIDSVII:clsIFImportUI
    {
        /// <summary>
        /// Read only inside Display, after the form closes, so it must be set before Display is
        /// called to have any effect on what comes back.
        /// </summary>
        private bool m_bReturnImageByteArrayToCaller = false;
        /// <summary>
        /// Filled either through the ImageByteArray setter or by a successful Display; it stays
        /// null until one of those happens, and Display never passes it to the form.
        /// </summary>
        private byte[] m_oImageByteArray = null; // Always send byte array back if m_bReturnImageByteArrayToCaller = true
        /// <summary>
        /// Kept only to be forwarded to the form in Display; nothing else in this class reads it.
        /// </summary>
        private bool m_bLocal = false;

        #region clsIFImportUI Members

        string clsIFImportUI.CommURL
        {
            get
            {
                return m_sCommURL;
            }
            set
            {
                m_sCommURL = value;
            }
        }

        bool clsIFImportUI.Compress
        {
            get
            {
                return m_bCompress;
            }
            set
            {
                m_bCompress = value;
            }
        }

        string clsIFImportUI.DBPassword
        {
            get
            {
                return m_sDBPassword;
            }
            set
            {
                m_sDBPassword = value;
            }
        }

        string clsIFImportUI.DBUserName
        {
            get
            {
                return m_sDBUserName;
            }
            set
            {
                m_sDBUserName = value;
            }
        }

        string clsIFImportUI.DSN
        {
            get
            {
                return m_sDSN;
            }
            set
            {
                m_sDSN = value;
            }
        }

        string clsIFImportUI.D_ID
        {
            get
            {
                return m_sD_ID;
            }
            set
            {
                m_sD_ID = value;
            }
        }

        bool clsIFImportUI.Display()
        {
            // Each call builds a fresh form and fills it from this object's fields, so later
            // property changes only reach the form on the next Display.
            frmImageImport oFrmImageImport = new frmImageImport();
            bool bReturn = false;
            oFrmImageImport.m_sCommURL = this.m_sCommURL;
            oFrmImageImport.m_sSQLServer = this.m_sSQLServer;
            oFrmImageImport.m_sDSN = this.m_sDSN;
            oFrmImageImport.m_sDBUserName = this.m_sDBUserName;
            oFrmImageImport.m_sDBPassword = this.m_sDBPassword;
            oFrmImageImport.m_sUserName = this.m_sUserName;
            oFrmImageImport.m_sPassword = this.m_sPassword;
            oFrmImageImport.m_sSite = this.m_sSite;
            oFrmImageImport.m_sSI_ID = this.m_sSI_ID;
            oFrmImageImport.m_sTop_D_ID = this.m_sTop_D_ID;
            oFrmImageImport.m_sParent_D_ID = this.m_sParent_D_ID;
            oFrmImageImport.m_sD_ID = this.m_sD_ID;
            oFrmImageImport.m_sTop_R_ID = this.m_sTop_R_ID;
            oFrmImageImport.m_sParent_R_ID = this.m_sParent_R_ID;
            oFrmImageImport.m_sR_ID = this.m_sR_ID;
            oFrmImageImport.m_sF_ID = this.m_sF_ID;
            oFrmImageImport.m_sFI_ID = this.m_sFI_ID;
            // The form gets the same flag, while the copy-back below is gated on this object's own
            // field, not the form's.
            oFrmImageImport.m_bReturnImageByteArrayToCaller = this.m_bReturnImageByteArrayToCaller;
            // Sent as the starting type; on a successful return with the flag set, the form's
            // value replaces it.
            oFrmImageImport.m_eImageType = this.m_eImageType;
            oFrmImageImport.m_bCompress = this.m_bCompress;
            oFrmImageImport.m_bLocal = this.m_bLocal;

            // The form's result serves both as this method's return value and as the gate for
            // copying results back.
            bReturn = oFrmImageImport.Display();
            // Both conditions must hold. If the flag is false or the form returns false, the bytes
            // and type from an earlier call, or from the setters, stay as they were and can still
            // be read afterwards.
            if (m_bReturnImageByteArrayToCaller)
            {
                if (bReturn)
                {
                    this.m_oImageByteArray = oFrmImageImport.m_oImageByteArray;
                    // Copied together with the bytes so ImageType describes the array that
                    // ImageByteArray now returns.
                    this.m_eImageType = oFrmImageImport.m_eImageType;
                }
            }
            return bReturn;
        }

        /// <summary>
        /// Does no cleanup; it only returns the interface's success code cast to int.
        /// </summary>
        int clsIFImportUI.DeInit()
        {
            return (int)MUGPDAIFImportUI.clsIFImportUI.MUGPDAImportReturnCode.MUGPDACommSuccess;
        }

        string clsIFImportUI.FI_ID
        {
            get
            {
                return m_sFI_ID;
            }
            set
            {
                m_sFI_ID = value;
            }
        }

        string clsIFImportUI.F_ID
        {
            get
            {
                return m_sF_ID;
            }
            set
            {
                m_sF_ID = value;
            }
        }

        /// <summary>
        /// Always returns an empty string, and values assigned to it are dropped.
        /// </summary>
        string clsIFImportUI.Finger
        {
            get
            {
                return "";
            }
            set
            {
                
            }
        }

        /// <summary>
        /// The setter lets a caller preload or clear the array, but Display neither reads nor sends
        /// it; only a successful Display with the flag set overwrites it.
        /// </summary>
        byte[] clsIFImportUI.ImageByteArray
        {
            get
            {
                return this.m_oImageByteArray;
            }
            set
            {
                this.m_oImageByteArray = value;
            }
        }

        MUGPDAIFImportUI.clsIFImportUI.MUGPDAImageType clsIFImportUI.ImageType
        {
            get
            {
                return m_eImageType;
            }
            set
            {
                m_eImageType = value;
            }
        }

        bool clsIFImportUI.Local
        {
            get
            {
                return m_bLocal;
            }
            set
            {
                m_bLocal = value;
            }
        }

        /// <summary>
        /// Always reports false; assignments are ignored.
        /// </summary>
        bool clsIFImportUI.KeepAlive
        {
            get
            {
                return false;
            }
            set
            {
                
            }
        }

        string clsIFImportUI.Parent_D_ID
        {
            get
            {
                return m_sParent_D_ID;
            }
            set
            {
                m_sParent_D_ID = value;
            }    
        }

        string clsIFImportUI.Parent_R_ID
        {
            get
            {
                return m_sParent_R_ID;
            }
            set
            {
                m_sParent_R_ID = value;
            }    
        }

        string clsIFImportUI.Password
        {
            get
            {
                return m_sPassword;
            }
            set
            {
                m_sPassword = value;
            }
        }

        string clsIFImportUI.R_ID
        {
            get
            {
                return m_sR_ID;
            }
            set
            {
                m_sR_ID = value;
            }
        }

        /// <summary>
        /// Only the value held when Display runs matters; changing it afterwards does not fetch a
        /// result retroactively.
        /// </summary>
        bool clsIFImportUI.ReturnImageByteArrayToCaller
        {
            get
            {
                return m_bReturnImageByteArrayToCaller;
            }
            set
            {
                m_bReturnImageByteArrayToCaller = value;
            }
        }

        string clsIFImportUI.SI_ID
        {
            get
            {
                return m_sSI_ID;
            }
            set
            {
                m_sSI_ID = value;
            }
        }

        string clsIFImportUI.SQLServer
        {
            get
            {
                return m_sSQLServer;
            }
            set
            {
                m_sSQLServer = value;
            }
        }

        string clsIFImportUI.Site
        {
            get
            {
                return m_sSite;
            }
            set
            {
                m_sSite = value;
            }
        }

        string clsIFImportUI.Top_D_ID
        {
            get
            {
                return m_sTop_D_ID;
            }
            set
            {
                m_sTop_D_ID = value;
            } 
        }

        string clsIFImportUI.Top_R_ID
        {
            get
            {
                return m_sTop_R_ID;
            }
            set
            {
                m_sTop_R_ID = value;
            } 
        }

        string clsIFImportUI.UserName
        {
            get
            {
                return m_sUserName;
            }
            set
            {
                m_sUserName = value;
            }
        }

        /// <summary>
        /// LimitFingers, LimitedFingers and NumLimitedFingers return false, null and 0 whatever is
        /// assigned, so callers reading LimitedFingers must handle a null array.
        /// </summary>
        bool clsIFImportUI.LimitFingers
        {
            get
            {
                return false;
            }
            set
            {

            }
        }

        string[] clsIFImportUI.LimitedFingers
        {
            get
            {
                return null;
            }
            set
            {

            }
        }

        int clsIFImportUI.NumLimitedFingers
        {
            get
            {
                return 0;
            }
            set
            {

            }
        }

        #endregion

        /// <summary>
        /// The string fields start as empty strings, so Display forwards "" for any value never
        /// set, unless a setter assigned null.
        /// </summary>
        private string m_sCommURL = "";
        private string m_sSQLServer = "";
        private string m_sDSN = "";
        private string m_sDBUserName = "";
        private string m_sDBPassword = "";
        private string m_sSite = "";
        private string m_sSI_ID = "";
        private string m_sUserName = "";
        private string m_sPassword = "";
        private string m_sTop_D_ID = "";
        private string m_sParent_D_ID = "";
        private string m_sD_ID = "";
        private string m_sTop_R_ID = "";
        private string m_sParent_R_ID = "";
        private string m_sR_ID = "";
        private string m_sF_ID = "";
        private string m_sFI_ID = "";
        /// <summary>
        /// Defaults to TIF, which is what the form receives unless ImageType was set beforehand.
        /// </summary>
        private MUGPDAIFImportUI.clsIFImportUI.MUGPDAImageType m_eImageType = MUGPDAIFImportUI.clsIFImportUI.MUGPDAImageType.MUGPDAImageTypeTIF;
        /// <summary>
        /// Unlike the other flags, compression starts as true, so the form gets true unless
        /// Compress is set to false before Display.
        /// </summary>
        private bool m_bCompress = true;
    }
}
