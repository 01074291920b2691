using System.Collections.Generic;
using Xunit;

public class ObservableBaseTests
{
    [Fact]
    public void SetField_RaisesOnlyWhenTheValueChanges()
    {
        var model = new ObservableBase();
        var raised = new List<string>();
        model.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
        int field = 1;

        model.SetField(ref field, 1, "Level");
        model.SetField(ref field, 2, "Level");

        Assert.Equal(2, field);
        Assert.Equal(new[] { "Level" }, raised);
    }
}
