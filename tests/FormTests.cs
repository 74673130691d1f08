using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Access_Network_IP;
using Xunit;

// The form reads Network_Param.txt from the program's folder, which is one for all tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit creates a new instance for each test, so the constructor and Dispose run around every
/// test.
/// </summary>
public class FormTests : IDisposable
{
    private readonly string strParamFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Network_Param.txt");
    /// <summary>
    /// The form keeps the previous parameter file under this name when it saves on close, as
    /// Close_SavesFieldsAndKeepsPreviousFileAsOld checks.
    /// </summary>
    private readonly string strOldParamFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Network_Param.old");
    /// <summary>
    /// Captured before any test runs, so Dispose can undo the process-wide redirection made by
    /// StartDevice.
    /// </summary>
    private readonly TextWriter oldOutput = Console.Out;
    private Access_Network_IP_Form form;

    public FormTests()
    {
        // File.Delete does nothing when the file is missing, so this just removes files left by an
        // earlier run.
        File.Delete(strParamFile);
        File.Delete(strOldParamFile);
    }

    public void Dispose()
    {
        // A test may already have closed the form, which disposes it, so Close is only called on a
        // form that is still open.
        if (form != null && !form.IsDisposed)
        {
            form.Close();
        }
        Console.SetOut(oldOutput);
        File.Delete(strParamFile);
        File.Delete(strOldParamFile);
    }

    // Opens the form as Program.Main does, with the given lines in Network_Param.txt (none: no file).
    private void Open(params string[] strParamLines)
    {
        if (strParamLines.Length > 0)
        {
            File.WriteAllLines(strParamFile, strParamLines);
        }
        form = new Access_Network_IP_Form();
        form.Show();
        // Processes pending window messages so the form has finished showing before the test reads
        // its controls.
        Application.DoEvents();
    }

    private T Find<T>(string strName) where T : Control
    {
        // Searching all children reaches controls inside the group boxes; a wrong name throws on
        // the [0] index.
        return (T)form.Controls.Find(strName, true)[0];
    }

    private static int FreePort()
    {
        // Port 0 makes the system pick an unused port; the listener is stopped so the device can
        // bind that port.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int intPort = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return intPort;
    }

    // Starts the device stand-in on the port and waits until it listens; returns what it writes.
    private static StringWriter StartDevice(int intPort)
    {
        StringWriter deviceOutput = new StringWriter();
        // SetOut is process-wide, so the device's Console.WriteLine lines land in this writer.
        Console.SetOut(deviceOutput);
        // A background thread keeps the device's endless accept loop from holding the test process
        // open.
        new Thread(() => EchoDevice.Program.Main(new[] { intPort.ToString() })) { IsBackground = true }.Start();
        // SpinUntil returns false after 5000 ms, which fails the test if the device never starts
        // listening.
        Assert.True(SpinWait.SpinUntil(() => deviceOutput.ToString().Contains("Listening"), 5000));
        return deviceOutput;
    }

    [Fact]
    public void Start_ShowsBothGroups()
    {
        Open("127.0.0.1", "50000");
        Assert.Equal("Network Parameter", Find<GroupBox>("NetworkParameter_groupBox").Text);
        Assert.Equal("通信", Find<GroupBox>("通信_groupBox").Text);
        Assert.True(Find<Button>("送信_button").Visible);
        Assert.True(Find<TextBox>("送信データ_textBox").Visible);
        Assert.True(Find<ListBox>("ReceiveData_listBox").Visible);
    }

    [Fact]
    public void Start_RestoresAddressAndPortFromFile()
    {
        Open("127.0.0.1", "50123");
        Assert.Equal("127.0.0.1", Find<TextBox>("IP_Address_textBox").Text);
        Assert.Equal("50123", Find<TextBox>("TCP_PortNumber_textBox").Text);
    }

    [Fact]
    public void Start_WithoutFile_UsesDefaults()
    {
        Open();
        Assert.Equal("192.168.4.1", Find<TextBox>("IP_Address_textBox").Text);
        Assert.Equal("50000", Find<TextBox>("TCP_PortNumber_textBox").Text);
    }

    [Fact]
    public void Close_SavesFieldsAndKeepsPreviousFileAsOld()
    {
        Open("127.0.0.1", "50000");
        Find<TextBox>("TCP_PortNumber_textBox").Text = "50001";
        form.Close();
        Assert.Equal(new[] { "127.0.0.1", "50001" }, File.ReadAllLines(strParamFile));
        Assert.Equal(new[] { "127.0.0.1", "50000" }, File.ReadAllLines(strOldParamFile));
    }

    [Fact]
    public void Send_ShowsEachReplyFromTheDevice_OnANewConnection()
    {
        int intPort = FreePort();
        StringWriter deviceOutput = StartDevice(intPort);

        Open("127.0.0.1", intPort.ToString());
        TextBox textBox = Find<TextBox>("送信データ_textBox");
        textBox.Text = "AB%0D%0A";
        Find<Button>("送信_button").PerformClick();
        textBox.Text = "5%25%0d%0a";
        Find<Button>("送信_button").PerformClick();

        // The list is read straight after the clicks with no waiting. Lowercase hex such as %0d
        // comes back as %0D.
        Assert.Equal(new object[] { "AB%0D%0A", "5%25%0D%0A" }, Find<ListBox>("ReceiveData_listBox").Items.Cast<object>());
        // Two "Connected" lines mean each send opened its own connection.
        Assert.Equal(2, Regex.Matches(deviceOutput.ToString(), "Connected").Count);
    }

    [Fact]
    public void Send_RefusedConnection_IsRetriedUntilTheDeviceListens()
    {
        int intPort = FreePort();
        // Nothing listens on this port yet, so the first connection attempt is refused.
        Open("127.0.0.1", intPort.ToString());
        ListBox listBox = Find<ListBox>("ReceiveData_listBox");
        // The device starts while the form waits to try again.
        listBox.SelectedIndexChanged += (sender, e) =>
        {
            // The device is started when the retry message becomes the selected item, so the next
            // attempt finds it listening.
            if ((string)listBox.SelectedItem == "TCP接続エラー　：　再試行")
            {
                StartDevice(intPort);
            }
        };
        Find<TextBox>("送信データ_textBox").Text = "AB%0D%0A";
        Find<Button>("送信_button").PerformClick();

        // The first entry is the socket's message for the refused connection.
        Assert.Equal(new object[] { "TCP接続エラー　：　再試行", "AB%0D%0A" }, listBox.Items.Cast<object>().Skip(1));
    }

    [Theory]
    [InlineData("127.0.0.x", "50000", "サーバアドレスが正しくありません。")]
    [InlineData("127.0.0.1", "port", "ポート番号が正しくありません。")]
    public void Send_ParameterError_IsReportedOnceInList(string strAddress, string strPort, string strMessage)
    {
        Open(strAddress, strPort);
        Find<TextBox>("送信データ_textBox").Text = "AB%0D%0A";
        Find<Button>("送信_button").PerformClick();
        // One entry and no "再試行": the error is reported without a retry.
        Assert.Equal(new object[] { strMessage }, Find<ListBox>("ReceiveData_listBox").Items.Cast<object>());
    }

    [Fact]
    public void Resize_GrowsCommunicationGroupAndStaysAtFirstSizeWhenSmaller()
    {
        Open("127.0.0.1", "50000");
        GroupBox groupBox = Find<GroupBox>("通信_groupBox");
        TextBox textBox = Find<TextBox>("送信データ_textBox");
        ListBox listBox = Find<ListBox>("ReceiveData_listBox");
        System.Drawing.Size sizeForm = form.Size, sizeGroup = groupBox.Size, sizeText = textBox.Size, sizeList = listBox.Size;

        // Shrinking below the first size leaves the group and the list at their first sizes.
        form.Size = new System.Drawing.Size(sizeForm.Width - 50, sizeForm.Height - 50);
        Assert.Equal(sizeGroup, groupBox.Size);
        Assert.Equal(sizeList, listBox.Size);

        // The list's height keeps to whole items, so the form grows by two of them.
        int intGrowth = listBox.ItemHeight * 2;
        // For an item height of 13, the form grows by 26 pixels each way. The group, the list and
        // the text box width then each grow by 26.
        form.Size = new System.Drawing.Size(sizeForm.Width + intGrowth, sizeForm.Height + intGrowth);
        Assert.Equal(new System.Drawing.Size(sizeGroup.Width + intGrowth, sizeGroup.Height + intGrowth), groupBox.Size);
        Assert.Equal(sizeText.Width + intGrowth, textBox.Width);
        Assert.Equal(new System.Drawing.Size(sizeList.Width + intGrowth, sizeList.Height + intGrowth), listBox.Size);
    }

    [Fact]
    public void ReceiveList_SplitsAtCarriageReturnAndKeepsNewest500()
    {
        Open("127.0.0.1", "50000");
        ListBox listBox = Find<ListBox>("ReceiveData_listBox");
        // Splitting at \r gives "a", "" and "b\nc". The empty piece is dropped, and \n does not
        // split.
        form.SetReceiveData_listBox("a\r\rb\nc");
        Assert.Equal(new object[] { "a", "b\nc" }, listBox.Items.Cast<object>());

        string[] strLines = new string[500];
        for (int i = 0; i < strLines.Length; i++)
        {
            strLines[i] = i.ToString();
        }
        form.SetReceiveData_listBox(string.Join("\r", strLines));
        // The 2 earlier entries plus 500 new ones make 502, so the 2 oldest are removed, leaving
        // "0" first and "499" last.
        Assert.Equal(500, listBox.Items.Count);
        Assert.Equal("0", listBox.Items[0]);
        Assert.Equal("499", listBox.Items[499]);
    }
}
