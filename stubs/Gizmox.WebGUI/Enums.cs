// Stand-in for Visual WebGUI's enumerations (Visual WebGUI is served by no registry). The values
// match those of System.Windows.Forms, so each is handed on to the WinForms control by a cast.
using System;

namespace Gizmox.WebGUI.Forms
{
    [Flags]
    public enum AnchorStyles { None = 0, Top = 1, Bottom = 2, Left = 4, Right = 8 }
    public enum DockStyle { None, Top, Bottom, Left, Right, Fill }
    public enum BorderStyle { None, FixedSingle, Fixed3D }
    public enum FixedPanel { None, Panel1, Panel2 }
    public enum Orientation { Horizontal, Vertical }
    public enum TabAppearance { Normal, Buttons, FlatButtons, Flat, Workspace }
    public enum ToolBarAppearance { Normal, Flat }
    public enum ToolBarButtonStyle { PushButton = 1, ToggleButton, Separator, DropDownButton }
    public enum FormBorderStyle { None, FixedSingle, Fixed3D, FixedDialog, Sizable, FixedToolWindow, SizableToolWindow }
    public enum TextImageRelation { Overlay = 0, ImageAboveText = 1, TextAboveImage = 2, ImageBeforeText = 4, TextBeforeImage = 8 }
    public enum FlatStyle { Flat, Popup, Standard, System }
    public enum ComboBoxStyle { Simple, DropDown, DropDownList }
    public enum FlowDirection { LeftToRight, TopDown, RightToLeft, BottomUp }
    public enum DialogResult { None, OK, Cancel, Abort, Retry, Ignore, Yes, No }
    public enum MessageBoxButtons { OK, OKCancel, AbortRetryIgnore, YesNoCancel, YesNo, RetryCancel }
    public enum MessageBoxIcon { None = 0, Error = 16, Question = 32, Warning = 48, Information = 64 }
    /// <summary>
    /// Only Enter and Escape are defined, unlike the public Keys enumeration, which names every
    /// key.
    /// </summary>
    public enum Keys { Enter = 13, Escape = 27 }
    public enum DataGridViewSelectionMode { CellSelect, FullRowSelect, FullColumnSelect, RowHeaderSelect, ColumnHeaderSelect }
    public enum DataGridViewAutoSizeColumnMode { NotSet = 0, None = 1, ColumnHeader = 2, AllCellsExceptHeader = 4, AllCells = 6, DisplayedCellsExceptHeader = 8, DisplayedCells = 10, Fill = 16 }
    public enum DataGridViewAutoSizeColumnsMode { None = 1, ColumnHeader = 2, AllCellsExceptHeader = 4, AllCells = 6, DisplayedCellsExceptHeader = 8, DisplayedCells = 10, Fill = 16 }
    public enum DataGridViewColumnSortMode { NotSortable, Automatic, Programmatic }
    public enum DataGridViewTriState { NotSet, True, False }
    public enum DataGridViewComboBoxDisplayStyle { ComboBox, DropDownButton, Nothing }
}
