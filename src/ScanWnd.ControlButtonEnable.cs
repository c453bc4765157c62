using System;
using System.ComponentModel;
using System.Globalization;

namespace WelraTro
{
    public partial class ScanWnd
    {
        public partial class ControlButtonEnable
        {
            /// <summary>
            /// The right height starts as "0" so the first recomputation in StringArchHeightRight
            /// always has a parseable right value.
            /// </summary>
            string _strArchHeightLeft = "0";
            string _strArchHeightRight = "0";
            string _strArchHeightGap = "";
            /// <summary>
            /// Settings and heel controls start enabled. Every other flag here starts false until
            /// something sets it.
            /// </summary>
            bool _bSettingEnable = true;
            bool _bHeelEnable = true;
            bool _bHeelAnalyzeEnable;
            bool _bHeelImageExist;
            bool _bFrontalAnalyzeEnable;
            bool _bFrontalImageExist;

            /// <summary>
            /// Subscriptions are kept in _propertyChangedHandler, the delegate that
            /// OnPropertyChanged invokes.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add { _propertyChangedHandler += value; }
                remove { _propertyChangedHandler -= value; }
            }

            /// <summary>
            /// With no subscribers the handler is null and nothing is raised.
            /// </summary>
            protected void OnPropertyChanged(string name)
            {
                _propertyChangedHandler?.Invoke(this, new PropertyChangedEventArgs(name));
            }

            /// <summary>
            /// Assigns and notifies only when the value differs by object.Equals. The return value
            /// tells the caller whether a change happened, so follow-up work (see Has3DFileC_L)
            /// runs once per real change.
            /// </summary>
            protected bool Set<T>(ref T field, T value, string name)
            {
                if (Equals(field, value))
                    return false;
                field = value;
                OnPropertyChanged(name);
                return true;
            }

            /// <summary>
            /// Setting the same string again does nothing. A new value is stored and announced
            /// first; then both heights are parsed and the gap text is rebuilt.
            /// </summary>
            public string StringArchHeightRight
            {
                set
                {
                    if (_strArchHeightRight != value)
                    {
                        // The culture is cloned because CultureInfo.CurrentCulture can be
                        // read-only. Editing the copy leaves the thread culture unchanged.
                        CultureInfo ci = (CultureInfo)(CultureInfo.CurrentCulture.Clone());
                        ci.NumberFormat.CurrencyDecimalSeparator = ".";

                        _strArchHeightRight = value;
                        OnPropertyChanged("StringArchHeightRight");
                        // If either string cannot be parsed, double.Parse throws here. By then the
                        // new value has already been stored and announced, and the gap text keeps
                        // its old value.
                        double _nL = double.Parse(StringArchHeightLeft, NumberStyles.Any, ci);
                        double _nR = double.Parse(StringArchHeightRight, NumberStyles.Any, ci);

                        // Example: left "2.5" and right "1.75" give 0.75, shown as "Gap: 0.75 mm".
                        // The number is formatted with the current culture, not with ci.
                        double _nGap = Math.Abs(_nL - _nR);
                        string _strArchHeightGap = "Gap: " + _nGap.ToString();

                        // The unit suffix is read at the time of the change. This setter only
                        // rebuilds the text when the right height changes.
                        if (ScanWnd.hScanWnd._nMM)
                            StringArchHeightGap = _strArchHeightGap + " mm";
                        else
                            StringArchHeightGap = _strArchHeightGap + " in";
                    }
                }
                get { return _strArchHeightRight; }
            }

            /// <summary>
            /// The numeric heights are separate from the string forms. Setting them raises only
            /// their own notification and does not touch the gap text.
            /// </summary>
            public double ArchHeightLeft { get { return _nArchHeightLeft; } set { Set(ref _nArchHeightLeft, value, "ArchHeightLeft"); } }
            public double ArchHeightRight { get { return _nArchHeightRight; } set { Set(ref _nArchHeightRight, value, "ArchHeightRight"); } }
            public bool AnnotateEnable { get { return _bAnnotate; } set { Set(ref _bAnnotate, value, "AnnotateEnable"); } }
            public bool DUO_BTN_VISIBLE { get { return _bIsDUOBtnVisible; } set { Set(ref _bIsDUOBtnVisible, value, "DUO_BTN_VISIBLE"); } }
            public bool DUO_TYPE { get { return _bIsDUO; } set { Set(ref _bIsDUO, value, "DUO_TYPE"); } }
            public bool Single_TYPE { get { return _bIsSingle; } set { Set(ref _bIsSingle, value, "Single_TYPE"); } }
            public bool NotUSOLX_TYPE { get { return _bIsNotUSOLX; } set { Set(ref _bIsNotUSOLX, value, "NotUSOLX_TYPE"); } }
            public bool ToggleRightChecked { get { return _bToggleRightChecked; } set { Set(ref _bToggleRightChecked, value, "ToggleRightChecked"); } }
            public bool ScanLeftEnable_L { get { return _bScanLeftEnable; } set { Set(ref _bScanLeftEnable, value, "ScanLeftEnable_L"); } }
            public bool ScanRightEnable_R { get { return _bScanRightEnable; } set { Set(ref _bScanRightEnable, value, "ScanRightEnable_R"); } }
            public bool Has3DFileC { get { return _bHas3DFile; } set { Set(ref _bHas3DFile, value, "Has3DFileC"); } }
            /// <summary>
            /// Only a real change on either side triggers recomputation of the combined flags.
            /// </summary>
            public bool Has3DFileC_L { get { return _bHas3DFile_L; } set { if (Set(ref _bHas3DFile_L, value, "Has3DFileC_L")) Update3DFile(); } }
            public bool Has3DFileC_R { get { return _bHas3DFile_R; } set { if (Set(ref _bHas3DFile_R, value, "Has3DFileC_R")) Update3DFile(); } }
            public bool Has3DFileC_PURE_L { get { return _bHas3DFile_Pure_L; } set { Set(ref _bHas3DFile_Pure_L, value, "Has3DFileC_PURE_L"); } }
            public bool Has3DFileC_PURE_R { get { return _bHas3DFile_Pure_R; } set { Set(ref _bHas3DFile_Pure_R, value, "Has3DFileC_PURE_R"); } }
            public bool Has3DFileLR { get { return _bHas3DFile_LR; } set { Set(ref _bHas3DFile_LR, value, "Has3DFileLR"); } }
            public bool CanMoveFoot_L { get { return _bCanMoveFoot_L; } set { Set(ref _bCanMoveFoot_L, value, "CanMoveFoot_L"); } }
            public bool CanMoveFoot_R { get { return _bCanMoveFoot_R; } set { Set(ref _bCanMoveFoot_R, value, "CanMoveFoot_R"); } }
            public bool InPreview_L { get { return _bInPreview_L; } set { Set(ref _bInPreview_L, value, "InPreview_L"); } }
            public bool InPreview_R { get { return _bInPreview_R; } set { Set(ref _bInPreview_R, value, "InPreview_R"); } }
            public bool SettingEnable { get { return _bSettingEnable; } set { Set(ref _bSettingEnable, value, "SettingEnable"); } }
            public bool HeelEnable { get { return _bHeelEnable; } set { Set(ref _bHeelEnable, value, "HeelEnable"); } }
            public bool HeelAnalyzeEnable { get { return _bHeelAnalyzeEnable; } set { Set(ref _bHeelAnalyzeEnable, value, "HeelAnalyzeEnable"); } }
            public bool HeelImageExist { get { return _bHeelImageExist; } set { Set(ref _bHeelImageExist, value, "HeelImageExist"); } }
            public bool FrontalAnalyzeEnable { get { return _bFrontalAnalyzeEnable; } set { Set(ref _bFrontalAnalyzeEnable, value, "FrontalAnalyzeEnable"); } }
            public bool FrontalImageExist { get { return _bFrontalImageExist; } set { Set(ref _bFrontalImageExist, value, "FrontalImageExist"); } }

            /// <summary>
            /// Has3DFileC is true when either side has a file; Has3DFileLR is true only when both
            /// do. For example, L true and R false give true and false. Both go through their
            /// setters, so each notifies only when it flips.
            /// </summary>
            void Update3DFile()
            {
                Has3DFileC = _bHas3DFile_L || _bHas3DFile_R;
                Has3DFileLR = _bHas3DFile_L && _bHas3DFile_R;
            }
        }
    }
}
