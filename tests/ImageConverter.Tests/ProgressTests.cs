/*
 * Checks that incrementing ObservableNumber.Number raises exactly one PropertyChanged carrying the
 * name the progress bar binds to, and that the value rises from 0 to 1.
 */
using System.Collections.Generic;
using ImageConverter;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void SettingNumberNotifiesThePropertyTheProgressBarBinds()
    {
        ObservableNumber progress = new ObservableNumber(0);
        List<string> changed = new List<string>();
        progress.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

        progress.Number++;

        Assert.Equal(new[] { Strings.ValueFieldName }, changed);
        Assert.Equal(1, progress.Number);
    }
}
