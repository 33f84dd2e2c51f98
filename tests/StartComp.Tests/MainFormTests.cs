using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using StartComp.Controls;
using StartComp.Data.Base;
using StartComp.Forms;
using Xunit;

namespace StartComp.Tests
{
	public class MainFormTests
	{
		[Fact]
		public void StartShowsTheStartupGroupsItems()
		{
			Ui.Run(() =>
			{
				string file = Path.GetTempFileName();
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\StartComp\\Groups\\" + RepositoryInfo.Games + "\\" + Guid.NewGuid()))
				{
					key.SetValue("name", "Chess");
					key.SetValue("link", file);
				}
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\StartComp\\Settings"))
				{
					key.SetValue("startupRepository", (int)Repository.Games);
				}

				SCMainForm form = new SCMainForm();
				form.Show();
				AllListView list = Ui.Find<AllListView>(form);
				Ui.WaitFor(() => list.Items.Count == 1);

				Assert.Equal("Chess", list.Items[0].Text);
				Assert.Contains(Ui.Find<CommandPane>(form).Controls.OfType<CommandLink>(), link => link.Text == RepositoryInfo.RepositoryText(Repository.Games));
			});
		}
	}
}
