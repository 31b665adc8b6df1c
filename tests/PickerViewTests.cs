/*
 * Tests how a picker view's shown content is built, either from its handler delegates or from
 * script subclasses of the data source and delegate. Picker sets fixed component and row counts,
 * and Components reads the components list from what Shown reports. Other tests check that
 * selecting a row on the device raises DidSelectRow and updates the selected row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using iOSDevice;
using Newtonsoft.Json.Linq;
using TELREVIK.iOS.Native.UIKit;
using UnityEngine;
using Xunit;

public class PickerViewTests : DeviceTest
{
	static UIPickerView Picker(int components, int rows)
	{
		var picker = new UIPickerView(new Rect(0, 0, 320, 216));
		picker.numberOfComponentsInHandler = p => components;
		// Every component reports the same row count.
		picker.numberOfRowsInComponentHandler = (p, c) => rows;
		return picker;
	}

	static JArray Components(UIPickerView picker) => (JArray) Shown(picker)["components"];

	[Fact]
	public void PickerIsFilledFromHandlers()
	{
		var picker = Picker(2, 3);
		var asked = new List<UIPickerView>();
		picker.titleForRowHandler = (p, row, c) => { asked.Add(p); return $"{c}:{row}"; };
		picker.widthForComponentHandler = (p, c) => 100 + c;
		picker.rowHeightForComponentHandler = (p, c) => 32.5f;
		picker.viewForRowHandler = (p, row, c, reuse) =>
		{
			// For component 0 the view handler returns null, so that component shows the title
			// strings; component 1 shows label views, whose text is read below.
			if (c == 0) return null;
			var label = new UILabel(new Rect(0, 0, 100, 32));
			label.text = "view " + row;
			return label;
		};

		Assert.Equal(2, picker.numberOfComponents);
		var components = Components(picker);
		Assert.Equal(new[] { "0:0", "0:1", "0:2" }, components[0]["rows"].Select(r => (string) r));
		Assert.Equal(new[] { "view 0", "view 1", "view 2" }, components[1]["rows"].Select(r => (string) r["text"]));
		// The width handler gives 100 + c, so components 0 and 1 are 100 and 101 wide.
		Assert.Equal(new[] { 100f, 101f }, components.Select(c => (float) c["width"]));
		Assert.All(components, c => Assert.Equal(32.5f, (float) c["rowHeight"]));
		// Each title request passed the picker itself as its argument.
		Assert.All(asked, p => Assert.Same(picker, p));
	}

	[Fact]
	public void UnsetHandlersGiveTheDefaults()
	{
		var empty = new UIPickerView(new Rect(0, 0, 320, 216));
		empty.numberOfComponentsInHandler = p => 1;
		// With no rows handler set, the single component has no rows.
		Assert.Empty(Components(empty)[0]["rows"]);

		var picker = Picker(1, 2);
		picker.widthForComponentHandler = (p, c) => 80;
		var component = Components(picker)[0];
		// Rows with neither a title nor a view handler show as null, and the unset row height
		// shows as 0, while the width comes from its handler.
		Assert.Equal(new[] { JTokenType.Null, JTokenType.Null }, component["rows"].Select(r => r.Type));
		Assert.Equal(0f, (float) component["rowHeight"]);
		Assert.Equal(80f, (float) component["width"]);
	}

	[Fact]
	public void SelectingARowRaisesDidSelectRow()
	{
		var picker = Picker(2, 3);
		var selected = new List<(object, int, int)>();
		EventHandler<UIPickerView.DidSelectRowEventArgs> onSelect = (s, e) => selected.Add((s, e.row, e.component));
		picker.DidSelectRow += onSelect;

		// There are 3 rows and 2 components, so row 3 and component 2 are out of range and
		// SelectRow returns false for them.
		Assert.True(Device.SelectRow(picker, 2, 1));
		Assert.False(Device.SelectRow(picker, 3, 1));
		Assert.False(Device.SelectRow(picker, 0, 2));
		picker.DidSelectRow -= onSelect;
		// After unsubscribing, the selection still succeeds but is not recorded, so only (picker,
		// 2, 1) remains.
		Assert.True(Device.SelectRow(picker, 1, 0));

		Assert.Equal(new[] { ((object) picker, 2, 1) }, selected);
		// Only successful selections change the selected rows: row 2 in component 1 and row 1 in
		// component 0.
		Assert.Equal(2, picker.SelectedRowInComponent(1));
		Assert.Equal(1, picker.SelectedRowInComponent(0));
	}

	class Levels : UIPickerViewDataSource
	{
		public override int NumberOfComponentsIn(UIPickerView pickerView) => 1;
		public override int NumberOfRowsInComponent(UIPickerView pickerView, int component) => 2;
	}

	class LevelTitles : UIPickerViewDelegate
	{
		public override string TitleForRow(UIPickerView pickerView, int row, int component) => "Level " + (row + 1);
	}

	[Fact]
	public void ScriptsOwnDataSourceAndDelegateAreAsked()
	{
		var picker = new UIPickerView(new Rect(0, 0, 320, 216));
		var source = new Levels();
		var titles = new LevelTitles();
		picker.dataSource = source;
		picker.Delegate = titles;

		Assert.Same(source, picker.dataSource);
		Assert.Same(titles, picker.Delegate);
		// The delegate's shown optionals list only the title method that LevelTitles overrides.
		Assert.Equal(new[] { "pickerView:titleForRow:forComponent:" }, Shown(titles)["optionals"].Select(s => (string) s));
		var component = Components(picker).Single();
		Assert.Equal(new[] { "Level 1", "Level 2" }, component["rows"].Select(r => (string) r));
		// LevelTitles gives no width, so the width shows as null.
		Assert.Equal(JTokenType.Null, component["width"].Type);
	}
}
