/*
 * Edits one smart-album condition in a row of controls: an attribute combo, an operation combo,
 * then one of several overlapping value inputs chosen by the provider's style for that pair.
 * SetCondition fills the combos with their change handlers detached and then shows the stored
 * value. After that, picking a new attribute refills the operations and clears the value, and
 * picking a new operation shows the stored value again. No edit reaches the condition until Save
 * reads every control back. GetCondition returns the same object, so it holds the edits only after
 * Save.
 */
#nullable disable
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Calretec.UI.UIBlocks;
using uPhoto.Controls;
using uStorage.Data;
using uStorage.Data.SmartAlbumValues;
using uStorage.SmartAlbums;
using static uStorage.DB;

namespace uPhoto.UI;

/// <summary>
/// One condition row of the smart-album editor (ucView_SmartAlbum): attribute, operation and the
/// value input that SmartAlbumProvider.GetConditionStyle names for the pair, with buttons to add
/// a condition after this one or remove this one. Edits stay in the controls until Save writes
/// them into the condition.
/// </summary>
public class ucView_SmartAlbum_Condition : UserControlTR, ITranslate
{
    /// <summary>
    /// Holds the condition being shown, set by SetCondition and changed only in Save. The change
    /// handlers read its operation and value, so SetCondition must run before the user can change a
    /// combo.
    /// </summary>
    private SmartAlbumCondition condition;

    /// <summary>
    /// Records the style ShowValue last chose. ReadValue uses it to decide which input to read, so
    /// both work from the same attribute and operation.
    /// </summary>
    private ValueStyle valueStyle;

    private ComboBox _cboAttribute;

    private ComboBox _cboOperation;

    private TextBox _tbValue;

    private ComboBox _cboValue;

    private DateTimePicker _dtpDate1;

    private Label _lblTo;

    private DateTimePicker _dtpDate2;

    private NumericUpDown _numPeriods;

    private ComboBox _cboPeriod;

    private ucSmartAlbum_ConditionGPS _gpsValue;

    private Button _btnAdd;

    private Button _btnRemove;

    /// <summary>Raised by the + button: the owner adds a new condition.</summary>
    internal event EventHandler AddCondition;

    /// <summary>Raised by the - button: the owner removes this condition (sender is this row).</summary>
    internal event EventHandler RemoveCondition;

    internal ucView_SmartAlbum_Condition()
    {
        InitializeComponent();
        // The separator rows (attribute None) of the provider's list are left out of the combo.
        _cboAttribute.Items.AddRange(SmartAlbumProvider.Attributes.Where(a => a.attribute != SAAttribute.None).ToArray());
        // The list is filled once. _numPeriods_ValueChanged later changes these same items, and
        // ReadValue copies the selected item's period into a new value instead of storing the item
        // itself.
        _cboPeriod.Items.AddRange(SmartAlbumProvider.SmartAlbum_GetDateIsInTheLast().ToArray());
    }

    public override void Translate()
    {
        _lblTo.Text = TR.General.to;
    }

    /// <summary>
    /// Lets the owner hide the minus button. This control never changes it on its own.
    /// </summary>
    internal bool ShowRemoveButton
    {
        get { return _btnRemove.Visible; }
        set { _btnRemove.Visible = value; }
    }

    internal SmartAlbumCondition GetCondition()
    {
        return condition;
    }

    /// <summary>
    /// Shows the condition: its attribute (the first one when it has none in the list), its
    /// operation (the attribute's first when it isn't one of them) and its value.
    /// </summary>
    internal void SetCondition(SmartAlbumCondition value)
    {
        condition = value;
        AttributeItem attribute = _cboAttribute.Items.Cast<AttributeItem>().FirstOrDefault(a => a.attribute == value.attribute);
        // The handler is detached while the attribute is set, so it neither refills the operations
        // nor clears the value. FillOperations and ShowValue below then do that work with the
        // condition's own operation and value.
        _cboAttribute.SelectedIndexChanged -= _cboAttribute_SelectedIndexChanged;
        // An attribute that is not in the list, such as None, falls back to the first item.
        _cboAttribute.SelectedItem = attribute ?? _cboAttribute.Items[0];
        _cboAttribute.SelectedIndexChanged += _cboAttribute_SelectedIndexChanged;
        FillOperations(value.operation);
        ShowValue(value.argument1);
    }

    /// <summary>Writes attribute, operation and value from the controls into the condition.</summary>
    internal void Save()
    {
        condition.attribute = SelectedAttribute;
        // If no operation is selected, the stored one stays.
        condition.operation = (_cboOperation.SelectedItem as OperationItem)?.operation ?? condition.operation;
        condition.argument1 = ReadValue();
    }

    private SAAttribute SelectedAttribute => ((AttributeItem)_cboAttribute.SelectedItem).attribute;

    private void FillOperations(SAOperation selected)
    {
        // The handler is detached so that clearing and refilling the list does not call ShowValue.
        // Callers show the value themselves afterwards.
        _cboOperation.SelectedIndexChanged -= _cboOperation_SelectedIndexChanged;
        _cboOperation.Items.Clear();
        _cboOperation.Items.AddRange(SmartAlbumProvider.GetOperations(SelectedAttribute).ToArray());
        // Keeps the wanted operation if the attribute offers it, otherwise takes the first one. An
        // attribute with no operations leaves nothing selected, and ShowValue then assumes Is.
        OperationItem item = _cboOperation.Items.Cast<OperationItem>().FirstOrDefault(o => o.operation == selected);
        if (item != null)
        {
            _cboOperation.SelectedItem = item;
        }
        else if (_cboOperation.Items.Count > 0)
        {
            _cboOperation.SelectedIndex = 0;
        }
        _cboOperation.SelectedIndexChanged += _cboOperation_SelectedIndexChanged;
    }

    /// <summary>
    /// Shows the value input of the current attribute and operation, filled from the value when it
    /// is of the kind that input edits.
    /// </summary>
    private void ShowValue(BaseValue value)
    {
        SAOperation operation = (_cboOperation.SelectedItem as OperationItem)?.operation ?? SAOperation.Is;
        valueStyle = SmartAlbumProvider.GetConditionStyle(SelectedAttribute, operation);

        // All the inputs sit at the same position, so at most one set is visible. A style that
        // none of these checks names hides them all, and ReadValue then returns null.
        _tbValue.Visible = valueStyle == ValueStyle.Text;
        _cboValue.Visible = valueStyle == ValueStyle.Combo || valueStyle == ValueStyle.ComboText;
        _dtpDate1.Visible = valueStyle == ValueStyle.Date || valueStyle == ValueStyle.DateRange;
        _lblTo.Visible = _dtpDate2.Visible = valueStyle == ValueStyle.DateRange;
        _numPeriods.Visible = _cboPeriod.Visible = valueStyle == ValueStyle.DateInTheLast;
        _gpsValue.Visible = valueStyle == ValueStyle.GPSPoint;

        switch (valueStyle)
        {
            case ValueStyle.Text:
                _tbValue.Text = value?.Value ?? string.Empty;
                break;
            case ValueStyle.Combo:
            case ValueStyle.ComboText:
                // Combo limits the user to the listed values, while ComboText also accepts typed
                // text.
                _cboValue.DropDownStyle = valueStyle == ValueStyle.Combo ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
                _cboValue.Items.Clear();
                ValueDescriptor values;
                // The values are read in a read session each time the input is shown, so the list
                // follows the library's current contents.
                using (new uStorage.DBSessionRead())
                {
                    values = SmartAlbumProvider.GetValuesList(SelectedAttribute, DBInstance.Executor);
                }
                if (values.Values != null)
                {
                    _cboValue.Items.AddRange(values.Values.ToArray());
                }
                BaseValue match = _cboValue.Items.Cast<BaseValue>().FirstOrDefault(v => v.IsEqual(value));
                // Without a match, ComboText shows the stored text and Combo selects the first
                // value, so a Combo input is never left empty while the list has items.
                if (match != null)
                {
                    _cboValue.SelectedItem = match;
                }
                else if (valueStyle == ValueStyle.ComboText)
                {
                    _cboValue.Text = value?.Value ?? string.Empty;
                }
                else if (_cboValue.Items.Count > 0)
                {
                    _cboValue.SelectedIndex = 0;
                }
                break;
            case ValueStyle.Date:
                // A value of another kind, or no value, shows today.
                _dtpDate1.Value = (value as DateValue)?.date ?? DateTime.Today;
                break;
            case ValueStyle.DateRange:
                DateRangeValue range = value as DateRangeValue;
                _dtpDate1.Value = range?.date_from ?? DateTime.Today;
                _dtpDate2.Value = range?.date_to ?? DateTime.Today;
                break;
            case ValueStyle.DateInTheLast:
                DateIsInTheLastValue last = value as DateIsInTheLastValue;
                // The count is clamped to the picker's range of 1 to 1000: a stored 0 shows 1 and
                // a stored 5000 shows 1000. When this changes Value, _numPeriods_ValueChanged
                // renames the periods to match.
                _numPeriods.Value = Math.Max(_numPeriods.Minimum, Math.Min(_numPeriods.Maximum, last?.PeriodsCount ?? 1));
                // Selects the list item with the stored period, otherwise the first item.
                _cboPeriod.SelectedItem = _cboPeriod.Items.Cast<DateIsInTheLastValue>().FirstOrDefault(p => last != null && p.period == last.period) ?? _cboPeriod.Items[0];
                break;
            case ValueStyle.GPSPoint:
                // A condition without a distance starts at 1 kilometre.
                _gpsValue.SetValue(value as DistanceMeasureValue ?? new DistanceMeasureValue { Value = 1, Measure = DistanceMeasure.Kilometers });
                break;
        }
    }

    /// <summary>The value the visible input holds, as the smart-album query reads it.</summary>
    private BaseValue ReadValue()
    {
        switch (valueStyle)
        {
            case ValueStyle.Text:
                return new BaseValue { Value = _tbValue.Text };
            case ValueStyle.Combo:
                // Returns null when nothing is selected.
                return _cboValue.SelectedItem as BaseValue;
            case ValueStyle.ComboText:
                // A typed text that isn't one of the listed values is kept as plain text.
                BaseValue selected = _cboValue.SelectedItem as BaseValue;
                // For example, picking Paris and then typing Pariss gives a new plain value
                // Pariss, while leaving Paris as shown returns the listed object itself.
                return selected != null && selected.ToString() == _cboValue.Text ? selected : new BaseValue { Value = _cboValue.Text };
            case ValueStyle.Date:
                // Date drops the time of day that the picker also holds.
                return new DateValue { date = _dtpDate1.Value.Date };
            case ValueStyle.DateRange:
                return new DateRangeValue { date_from = _dtpDate1.Value.Date, date_to = _dtpDate2.Value.Date };
            case ValueStyle.DateInTheLast:
                int count = (int)_numPeriods.Value;
                // Builds a new value rather than storing the list item. A count of 3 sets
                // IsMultiplePeriods to true, and a count of 1 sets it to false.
                return new DateIsInTheLastValue { PeriodsCount = count, period = ((DateIsInTheLastValue)_cboPeriod.SelectedItem).period, IsMultiplePeriods = count > 1 };
            case ValueStyle.GPSPoint:
                // SaveValue commits the GPS control's edits before GetValue returns them.
                _gpsValue.SaveValue();
                return _gpsValue.GetValue();
            default:
                return null;
        }
    }

    private void _cboAttribute_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Keeps the stored operation if the new attribute offers it. The old value is dropped
        // because it may not fit the new input.
        FillOperations(condition.operation);
        ShowValue(null);
    }

    private void _cboOperation_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Shows the stored value, not what the inputs hold, so switching operations discards
        // unsaved edits. ShowValue uses the stored value only where its kind suits the new input.
        ShowValue(condition.argument1);
    }

    private void _numPeriods_ValueChanged(object sender, EventArgs e)
    {
        // The period names switch between singular and plural with the count.
        bool plural = _numPeriods.Value > 1;
        foreach (DateIsInTheLastValue period in _cboPeriod.Items)
        {
            period.IsMultiplePeriods = plural;
        }
        // The items are put back so that the list shows their new names.
        int selected = _cboPeriod.SelectedIndex;
        // Clearing the list drops the selection, so the index is saved first and set again once
        // the items are back. The saved index can be -1, which selects nothing.
        object[] periods = _cboPeriod.Items.Cast<object>().ToArray();
        _cboPeriod.Items.Clear();
        _cboPeriod.Items.AddRange(periods);
        _cboPeriod.SelectedIndex = selected;
    }

    private void _btnAdd_Click(object sender, EventArgs e)
    {
        // The sender is this row rather than the button, so the owner can tell which row asked.
        AddCondition?.Invoke(this, EventArgs.Empty);
    }

    private void _btnRemove_Click(object sender, EventArgs e)
    {
        RemoveCondition?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Builds the controls at fixed positions. The value inputs all start at x 336 and overlap,
    /// relying on ShowValue to make one set visible. The 1 to 1000 range set on _numPeriods is the
    /// range ShowValue clamps to.
    /// </summary>
    private void InitializeComponent()
    {
        _cboAttribute = new ComboBox();
        _cboOperation = new ComboBox();
        _tbValue = new TextBox();
        _cboValue = new ComboBox();
        _dtpDate1 = new DateTimePicker();
        _lblTo = new Label();
        _dtpDate2 = new DateTimePicker();
        _numPeriods = new NumericUpDown();
        _cboPeriod = new ComboBox();
        _gpsValue = new ucSmartAlbum_ConditionGPS();
        _btnAdd = new Button();
        _btnRemove = new Button();
        SuspendLayout();
        _cboAttribute.DropDownStyle = ComboBoxStyle.DropDownList;
        _cboAttribute.Location = new Point(20, 4);
        _cboAttribute.Size = new Size(160, 25);
        _cboAttribute.SelectedIndexChanged += _cboAttribute_SelectedIndexChanged;
        _cboOperation.DropDownStyle = ComboBoxStyle.DropDownList;
        _cboOperation.Location = new Point(188, 4);
        _cboOperation.Size = new Size(140, 25);
        _cboOperation.SelectedIndexChanged += _cboOperation_SelectedIndexChanged;
        _tbValue.Location = new Point(336, 4);
        _tbValue.Size = new Size(330, 25);
        _cboValue.Location = new Point(336, 4);
        _cboValue.Size = new Size(330, 25);
        _dtpDate1.Format = DateTimePickerFormat.Short;
        _dtpDate1.Location = new Point(336, 4);
        _dtpDate1.Size = new Size(140, 25);
        _lblTo.AutoSize = true;
        _lblTo.Location = new Point(482, 8);
        _dtpDate2.Format = DateTimePickerFormat.Short;
        _dtpDate2.Location = new Point(526, 4);
        _dtpDate2.Size = new Size(140, 25);
        _numPeriods.Location = new Point(336, 4);
        _numPeriods.Size = new Size(60, 25);
        _numPeriods.Minimum = 1;
        _numPeriods.Maximum = 1000;
        _numPeriods.ValueChanged += _numPeriods_ValueChanged;
        _cboPeriod.DropDownStyle = ComboBoxStyle.DropDownList;
        _cboPeriod.Location = new Point(404, 4);
        _cboPeriod.Size = new Size(120, 25);
        _gpsValue.Location = new Point(336, 0);
        _gpsValue.Size = new Size(330, 32);
        _btnAdd.Location = new Point(674, 4);
        _btnAdd.Size = new Size(28, 25);
        _btnAdd.Text = "+";
        _btnAdd.Click += _btnAdd_Click;
        _btnRemove.Location = new Point(706, 4);
        _btnRemove.Size = new Size(28, 25);
        _btnRemove.Text = "-";
        _btnRemove.Click += _btnRemove_Click;
        Controls.Add(_cboAttribute);
        Controls.Add(_cboOperation);
        Controls.Add(_tbValue);
        Controls.Add(_cboValue);
        Controls.Add(_dtpDate1);
        Controls.Add(_lblTo);
        Controls.Add(_dtpDate2);
        Controls.Add(_numPeriods);
        Controls.Add(_cboPeriod);
        Controls.Add(_gpsValue);
        Controls.Add(_btnAdd);
        Controls.Add(_btnRemove);
        Name = nameof(ucView_SmartAlbum_Condition);
        Size = new Size(760, 34);
        ResumeLayout(false);
        PerformLayout();
    }
}
