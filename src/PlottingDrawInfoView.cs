/*
 * Holds the data for one title-block sheet: the fields inherited from PlottingDraw, layout values
 * such as frame size, gaps, barcode height and position, corner points, scale and paper type, and
 * a linked PlottingDraw kept in _PlottingDraw. Data moves between this object and the linked one
 * in either direction. The parent constructor copies a PlottingDraw's fields into this object and
 * keeps that parent as the link. GeneratePlottingDraw builds a new PlottingDraw from this object's
 * current values and replaces the link. The barcode travels through BarCodeString on both paths,
 * and members declared in this class are copied on neither path.
 */
using Autodesk.Revit.DB;
using System;
using WCF.CAD.Common;

namespace Revit.Archive
{
    /// <summary>
    /// 图签图纸
    /// </summary>
    public class PlottingDrawInfoView : PlottingDraw
    {
        /// <summary>
        /// Leaves _PlottingDraw null, so the PlottingDraw property returns null until
        /// GeneratePlottingDraw runs or the property is assigned.
        /// </summary>
        public PlottingDrawInfoView()
        {
            this.IsHorizontal = true;
        }
        /// <summary>
        /// The parent is kept by reference as the link, not cloned. A null parent throws
        /// NullReferenceException at the first member read, after the field has already been
        /// assigned.
        /// </summary>
        public PlottingDrawInfoView(PlottingDraw parent)
        {
            this._PlottingDraw = parent;
            this.ID = parent.ID;
            // The parent's BarCode goes into BarCodeString as well, which GeneratePlottingDraw reads.
            this.BarCode = parent.BarCode;
            this.BarCodeString = parent.BarCode;
            this.CreationDate = parent.CreationDate;
            this.DesignDate = parent.DesignDate;
            this.DesignSpeciality = parent.DesignSpeciality;
            this.DesignUser = parent.DesignUser;
            this.DrawHeight = parent.DrawHeight;
            this.DrawName = parent.DrawName;
            this.DrawNumber = parent.DrawNumber;
            this.DrawWidth = parent.DrawWidth;
            this.FileName = parent.FileName;
            this.IsPrinted = parent.IsPrinted;
            this.JiaoDui = parent.JiaoDui;
            this.JSZFZR = parent.JSZFZR;
            this.PrintType = parent.PrintType;
            this.ProjectName = parent.ProjectName;
            this.Proportion = parent.Proportion;
            this.ShenDing = parent.ShenDing;
            this.ShenHe = parent.ShenHe;
            this.Size = parent.Size;
            this.Version = parent.Version;
            this.XMFZR = parent.XMFZR;
            this.XMZFZR = parent.XMZFZR;
            this.XMZG = parent.XMZG;
            this.ZhiTu = parent.ZhiTu;
            this.ZYFZR = parent.ZYFZR;
            this.PageNum = parent.PageNum;
            // Orientation is not read from the parent; it is set to true, as in the parameterless
            // constructor.
            this.IsHorizontal = true;
        }

        #region 界面参数

        /// <summary>
        /// 生成基础的图纸
        /// </summary>
        public void GeneratePlottingDraw()
        {
            // Each call creates a fresh PlottingDraw and overwrites the link. A reference taken
            // earlier from the PlottingDraw property, including a parent passed to the
            // constructor, is left as it was and does not see later edits.
            _PlottingDraw = new PlottingDraw();
            _PlottingDraw.ID = this.ID;
            // The barcode is taken from BarCodeString rather than the inherited BarCode.
            _PlottingDraw.BarCode = this.BarCodeString;
            _PlottingDraw.CreationDate = this.CreationDate;
            _PlottingDraw.DesignDate = this.DesignDate;
            _PlottingDraw.DesignSpeciality = this.DesignSpeciality;
            _PlottingDraw.DesignUser = this.DesignUser;
            _PlottingDraw.DrawHeight = this.DrawHeight;
            _PlottingDraw.DrawName = this.DrawName;
            _PlottingDraw.DrawNumber = this.DrawNumber;
            _PlottingDraw.DrawWidth = this.DrawWidth;
            _PlottingDraw.FileName = this.FileName;
            _PlottingDraw.IsPrinted = this.IsPrinted;
            _PlottingDraw.JiaoDui = this.JiaoDui;
            _PlottingDraw.JSZFZR = this.JSZFZR;
            _PlottingDraw.PrintType = this.PrintType;
            _PlottingDraw.ProjectName = this.ProjectName;
            _PlottingDraw.Proportion = this.Proportion;
            _PlottingDraw.ShenDing = this.ShenDing;
            _PlottingDraw.ShenHe = this.ShenHe;
            _PlottingDraw.Size = this.Size;
            _PlottingDraw.Version = this.Version;
            _PlottingDraw.XMFZR = this.XMFZR;
            _PlottingDraw.XMZFZR = this.XMZFZR;
            _PlottingDraw.XMZG = this.XMZG;
            _PlottingDraw.ZhiTu = this.ZhiTu;
            _PlottingDraw.ZYFZR = this.ZYFZR;
            // PageNum is the last value carried over. Members declared in this class, such as
            // FactScale, Length, BarCodePosition and the HQR/ZY strings, are not assigned to the
            // generated object.
            _PlottingDraw.PageNum= this.PageNum;
        }
        /// <summary>
        /// Null until set by the constructor that takes a parent, by GeneratePlottingDraw or by the
        /// property setter.
        /// </summary>
        private PlottingDraw _PlottingDraw;
        public PlottingDraw PlottingDraw
        {
            get { return _PlottingDraw; }
            set { _PlottingDraw = value; }
        }

        private double _FactScale;

        public double FactScale
        {
            get { return _FactScale; }
            set { _FactScale = value; }
        }
        private bool _IsHorizontal;

        public bool IsHorizontal
        {
            get { return _IsHorizontal; }
            set { _IsHorizontal = value; }
        }
        private string _TKType;

        public string TKType
        {
            get { return _TKType; }
            set { _TKType = value; }
        }
        private string _PrintPaperType;

        public string PrintPaperType
        {
            get { return _PrintPaperType; }
            set { _PrintPaperType = value; }
        }
        /// <summary>
        /// 外框，长度
        /// </summary>
        private double _Length;

        public double Length
        {
            get { return _Length; }
            set { _Length = value; }
        }
        /// <summary>
        /// 外框，宽度
        /// </summary>
        private double _Width;

        public double Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        private double _GapLength;

        public double GapLength
        {
            get { return _GapLength; }
            set { _GapLength = value; }
        }
        private double _GapWidth;

        public double GapWidth
        {
            get { return _GapWidth; }
            set { _GapWidth = value; }
        }
        private double _GapBottomRight;

        public double GapBottomRight
        {
            get { return _GapBottomRight; }
            set { _GapBottomRight = value; }
        }

        private double _BarCodeHeight;

        public double BarCodeHeight
        {
            get { return _BarCodeHeight; }
            set { _BarCodeHeight = value; }
        }

        /// <summary>
        /// Because GeneratePlottingDraw writes this value into BarCode, assigning only the
        /// inherited BarCode after construction does not change what the generated object receives.
        /// </summary>
        private string _BarCodeString;

        public string BarCodeString
        {
            get { return _BarCodeString; }
            set { _BarCodeString = value; }
        }

        /// <summary>
        /// Revit XYZ points; as class references they stay null until assigned, and nothing in this
        /// class computes them from Length, Width or the gap values.
        /// </summary>
        private XYZ _Min;

        public XYZ Min
        {
            get { return _Min; }
            set { _Min = value; }
        }
        private XYZ _Max;

        public XYZ Max
        {
            get { return _Max; }
            set { _Max = value; }
        }
        /// <summary>
        /// 条形码的位置
        /// </summary>
        private XYZ _BarCodePosition;

        public XYZ BarCodePosition
        {
            get { return _BarCodePosition; }
            set { _BarCodePosition = value; }
        }


        /// <summary>
        /// These page values are strings kept apart from the inherited PageNum; the copy steps
        /// carry PageNum but not these.
        /// </summary>
        private string _SumPageNum;

        public string SumPageNum
        {
            get { return _SumPageNum; }
            set { _SumPageNum = value; }
        }
        private string _IndexPageNum;

        public string IndexPageNum
        {
            get { return _IndexPageNum; }
            set { _IndexPageNum = value; }
        }
        private string _SignDate;

        public string SignDate
        {
            get { return _SignDate; }
            set { _SignDate = value; }
        }
        private string _ContractNumber;

        public string ContractNumber
        {
            get { return _ContractNumber; }
            set { _ContractNumber = value; }
        }
        private string _Phase;

        public string Phase
        {
            get { return _Phase; }
            set { _Phase = value; }
        }
        private string _ConstructionName;

        public string ConstructionName
        {
            get { return _ConstructionName; }
            set { _ConstructionName = value; }
        }

        /// <summary>
        /// HQR1 to HQR7 and ZY1 to ZY7 are declared as seven numbered pairs of strings. Neither the
        /// parent constructor nor GeneratePlottingDraw reads or writes them, so they are filled
        /// only through their setters.
        /// </summary>
        private string _HQR1;

        public string HQR1
        {
            get { return _HQR1; }
            set { _HQR1 = value; }
        }
        private string _ZY1;

        public string ZY1
        {
            get { return _ZY1; }
            set { _ZY1 = value; }
        }
        private string _HQR2;

        public string HQR2
        {
            get { return _HQR2; }
            set { _HQR2 = value; }
        }
        private string _ZY2;

        public string ZY2
        {
            get { return _ZY2; }
            set { _ZY2 = value; }
        }
        private string _HQR3;

        public string HQR3
        {
            get { return _HQR3; }
            set { _HQR3 = value; }
        }
        private string _ZY3;

        public string ZY3
        {
            get { return _ZY3; }
            set { _ZY3 = value; }
        }
        private string _HQR4;

        public string HQR4
        {
            get { return _HQR4; }
            set { _HQR4 = value; }
        }
        private string _ZY4;

        public string ZY4
        {
            get { return _ZY4; }
            set { _ZY4 = value; }
        }
        private string _HQR5;

        public string HQR5
        {
            get { return _HQR5; }
            set { _HQR5 = value; }
        }
        private string _ZY5;

        public string ZY5
        {
            get { return _ZY5; }
            set { _ZY5 = value; }
        }
        private string _HQR6;

        public string HQR6
        {
            get { return _HQR6; }
            set { _HQR6 = value; }
        }
        private string _ZY6;

        public string ZY6
        {
            get { return _ZY6; }
            set { _ZY6 = value; }
        }
        private string _HQR7;

        public string HQR7
        {
            get { return _HQR7; }
            set { _HQR7 = value; }
        }
        private string _ZY7;

        public string ZY7
        {
            get { return _ZY7; }
            set { _ZY7 = value; }
        }
        #endregion
    }
}
