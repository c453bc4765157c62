// Stand-in for Intersoft ClientUI (commercial, not available here): maps the suite's XAML namespace to the stand-in's namespaces.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://intersoft.clientui.com/schemas", "Intersoft.Client.UI.Aqua")]
[assembly: XmlnsDefinition("http://intersoft.clientui.com/schemas", "Intersoft.Client.UI.Aqua.UXInput")]
[assembly: XmlnsDefinition("http://intersoft.clientui.com/schemas", "Intersoft.Client.UI.Controls")]
[assembly: XmlnsDefinition("http://intersoft.clientui.com/schemas", "Intersoft.Client.UI.Controls.Interactivity")]
[assembly: XmlnsDefinition("http://intersoft.clientui.com/schemas", "Intersoft.Client.UI.Data")]
[assembly: XmlnsDefinition("http://intersoft.clientui.com/schemas", "Intersoft.Client.UI.Layout")]
[assembly: XmlnsDefinition("http://intersoft.clientui.com/schemas", "Intersoft.Client.UI.Navigation")]
