using System.ComponentModel;
using MVVMClasses.nsViewModel;
using Xunit;

namespace ContamTools.Tests
{
	public class ViewModelBaseTests
	{
		class Probe : ViewModelBase
		{
			public void Raise(string name) { OnPropertyChanged(name); }
		}

		[Fact]
		public void OnPropertyChangedRaisesTheEventWithTheName()
		{
			var probe = new Probe();
			string seen = null;
			probe.PropertyChanged += (s, e) => seen = e.PropertyName;
			probe.Raise("Zoom");
			Assert.Equal("Zoom", seen);
		}
	}
}
