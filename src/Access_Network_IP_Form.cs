/*
 * Sends one user-typed message over TCP and shows the reply in a Windows Forms window. Text with
 * %xx escapes is turned into bytes by the nested converters in CommonModules and packed by 送信データ;
 * Access_TCP writes those bytes, and the reply is turned back into the same escaped form for the
 * list box. TCP送受信 drives up to five attempts. Each attempt connects or reuses the shared
 * tcpClient, pauses through WaitTime_mSec (a timer plus DoEvents loop), and leaves error text in
 * GLB_strErrorMessage. The IP address and port are read from Network_Param.txt beside the program
 * at load and written back on close.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

//1文字変換クラス
public class CommonModules
{
    public CommonModules() { }

    //%xx変換の文字列において
    //%xx を 1Byte に変換
    //%以外の文字も1Byte に変換
    public class ConvertPercentTo1Char
    {
        public int intConvertLength;	   //変換後の変換データ数（-1=フォーマットエラー）
        /// <summary>
        /// Only the first intConvertLength entries hold converted bytes; the rest stay zero.
        /// </summary>
        public byte[] byteConvertData;     //変換後の変換データ
        /// <summary>
        /// Walks the string once and fills byteConvertData. A "%" plus two hex digits becomes one
        /// byte, and any other character becomes its own code as one byte. For example, "A%0d"
        /// gives 0x41, 0x0D and a length of 2. A bad escape or a character that does not fit in a
        /// byte sets the length to -1 and stops at once. An empty string gives length 0.
        /// </summary>
        public ConvertPercentTo1Char(string strSourceData)
        {
            int intSourceDataPoint;
            int intConvertDataPoint = 0;

            // Every character gives at most one byte, so the output never outgrows the input.
            byteConvertData = new byte[strSourceData.Length];

            for (intSourceDataPoint = 0; intSourceDataPoint < strSourceData.Length; intSourceDataPoint++)
            {
                // A "%" needs two more characters after it. For example, "%4" at the end of the
                // input fails the second bounds check and gives -1, and so does a lone trailing
                // "%".
                if (strSourceData.Substring(intSourceDataPoint, 1) == "%")
                {
                    //2バイト変換
                    if ((intSourceDataPoint + 1) < strSourceData.Length)
                    {
                        // From here intSourceDataPoint points at the first hex digit, and the
                        // digit pair is read at this index and the next one.
                        intSourceDataPoint = intSourceDataPoint + 1;        //1文字ずらす
                        if ((intSourceDataPoint + 1) < strSourceData.Length)
                        {
                            //1文字目が16進数表示文字か判定
                            int intTemp = Convert.ToInt32(Convert.ToChar(strSourceData.Substring(intSourceDataPoint, 1)));
                            // Codes 97–102 ('a'–'f') are moved down by 32 to 'A'–'F', so one range
                            // test below accepts both cases.
                            if (intTemp >= 97)
                            {
                                if (intTemp <= 102)
                                {
                                    intTemp = intTemp - 32;  //小文字を大文字に変換
                                }
                            }
                            //文字コードが0～9, A～F
                            if ((intTemp < 48) || ((intTemp > 57) && (intTemp < 65)) || (intTemp > 70))
                            {
                                intConvertLength = -1;
                                return;
                            }
                            //2文字目が16進数表示文字か判定
                            intTemp = Convert.ToInt32(Convert.ToChar(strSourceData.Substring(intSourceDataPoint + 1, 1)));
                            if (intTemp >= 97)
                            {
                                if (intTemp <= 102)
                                {
                                    intTemp = intTemp - 32;  //小文字を大文字に変換
                                }
                            }
                            //文字コードが0～9, A～F
                            if ((intTemp < 48) || ((intTemp > 57) && (intTemp < 65)) || (intTemp > 70))
                            {
                                intConvertLength = -1;
                                return;
                            }
                            //2文字変換
                            CommonModules.Convert2CharToByte sConvertResult = new Convert2CharToByte(strSourceData.Substring(intSourceDataPoint, 2));
                            byteConvertData[intConvertDataPoint] = sConvertResult.byteConvert;
                            intConvertDataPoint++;
                            //2バイト分進ませる
                            intSourceDataPoint++;
                        }
                        else
                        {
                            //ここに来るとフォーマット異常
                            intConvertLength = -1;
                            return;
                        }
                    }
                    else
                    {
                        //ここに来るとフォーマット異常
                        intConvertLength = -1;
                        return;
                    }
                }
                else
                {
                    //%以外の文字を1Byte に変換
                    //サロゲートペアがあると複雑になるので1文字ずらしながら変換
                    try
                    {
                        // Convert.ToByte throws OverflowException for a character code above 255,
                        // and that is caught and reported as -1. Codes 0–255 pass unchanged.
                        byteConvertData[intConvertDataPoint] = Convert.ToByte(Convert.ToChar(strSourceData.Substring(intSourceDataPoint, 1)));
                        intConvertDataPoint++;
                    }
                    catch
                    {
                        intConvertLength = -1;
                        return;
                    }
                }
            }
            // Reached only when every character was consumed without error, so the count is the
            // number of bytes actually written.
            intConvertLength = intConvertDataPoint;
        }
    }

    //2文字1Byte変換クラス
    public class Convert2CharToByte
    {
        public bool boolResult;		  //変換結果
        public byte byteConvert;	     //変換後の1Byte
        /// <summary>
        /// Turns two hex characters into one byte. For "3F": '3' is 51, and 51 &amp; 0x0f gives 3.
        /// 'F' is 70, and 70 - 55 gives 15. Then (3 &lt;&lt; 4) | 15 = 0x3F. boolResult turns true
        /// only when both characters are hex digits.
        /// </summary>
        public Convert2CharToByte(string strSourceData)
        {
            boolResult = false;
            byteConvert = 0x00;

            // With an empty string the result stays false with byte 0. The only caller here always
            // passes exactly two characters.
            if (strSourceData == "")
            {
                return;
            }
            //1バイト目が16進数表示文字か判定
            int intTemp = Convert.ToInt32(Convert.ToChar(strSourceData.Substring(0, 1)));
            if (intTemp >= 97)
            {
                if (intTemp <= 102)
                {
                    intTemp = intTemp - 32;  //小文字を大文字に変換
                }
            }
            //文字コードが0～9, A～F
            if ((intTemp < 48) || ((intTemp > 57) && (intTemp < 65)) || (intTemp > 70))
            {
                return;
            }

            //2バイト目が16進数表示文字か判定
            int intTemp2 = Convert.ToInt32(Convert.ToChar(strSourceData.Substring(1, 1)));
            if (intTemp2 >= 97)
            {
                if (intTemp2 <= 102)
                {
                    intTemp2 = intTemp2 - 32;  //小文字を大文字に変換
                }
            }
            //文字コードが0～9, A～F
            if ((intTemp2 < 48) || ((intTemp2 > 57) && (intTemp2 < 65)) || (intTemp2 > 70))
            {
                return;
            }

            int intTemp3;
            // Digits '0'–'9' (48–57) keep their low four bits. Letters 'A'–'F' (65–70) minus 55
            // give 10–15.
            if (intTemp <= 57)
            {
                intTemp3 = (intTemp & 0x0f);       //上位4ビット作成      
            }
            else
            {
                intTemp3 = intTemp - 55;       //上位4ビット作成     
            }
            intTemp3 = intTemp3 << 4;               //左4bitシフト
            if (intTemp2 <= 57)
            {
                intTemp3 = intTemp3 | (intTemp2 & 0x0f);  //下位4ビット作成      
            }
            else
            {
                intTemp3 = intTemp3 | (intTemp2 - 55);  //下位4ビット作成     
            }

            boolResult = true;
            byteConvert = (byte)intTemp3;
        }
    }
}


//送信データ作成クラス
public class 送信データ作成
{
    public 送信データ作成()　{}

    //送信データ作成
    public class 送信データ
    {
        public byte[] byteSendData;  //送信データ
        public int intSendLength;    //送信データ数
        /// <summary>
        /// 0 means success, 1 means the %xx conversion failed or overflowed the buffer, and 3 means
        /// the input was empty.
        /// </summary>
        public int intResult;        //送信データ作成結果

        //コンストラクタ : %xxの文字列をbyte配列に変換
        public 送信データ(string strData)
        {
            // A fixed-size buffer; only the first intSendLength bytes are ever sent. 送信データチェック
            // already limits the converted length to 256 before the button path gets here.
            byteSendData = new byte[319 + 256];
            intSendLength = 0;
            if (strData.Length <= 0)
            {
                MessageBox.Show("送信コマンドが正しくありません。");
                intResult = 3;
                return;
            }

            CommonModules.ConvertPercentTo1Char sConvert1Char = new CommonModules.ConvertPercentTo1Char(strData);
            // A result of -1 (format error) and a result of 0 both count as failure. A non-empty
            // valid input always converts to at least one byte.
            if (sConvert1Char.intConvertLength <= 0)
            {
                intResult = 1;
                return;
            }

            // If the converted data were longer than byteSendData, the index exception lands in
            // the catch and gives result 1 with length 0.
            try
            {
                for (int i = 0; i < sConvert1Char.intConvertLength; i++)
                {
                    byteSendData[i] = sConvert1Char.byteConvertData[i];
                }
            }
            catch
            {
                intResult = 1;
                return;
            }
            intSendLength = sConvert1Char.intConvertLength;
            intResult = 0;
            return;
        }
    }
}



namespace Access_Network_IP
{
    //フォームクラス
    public partial class Access_Network_IP_Form : Form
    {
        //デフォルトサイズ
        private int GLB_intDefaultFormWidth;
        /// <summary>
        /// These sizes are captured once in Load and are the baselines that Resize adds the growth
        /// of the form to.
        /// </summary>
        private int GLB_intDefaultFormHeight;
        private int GLB_intDefault通信_groupBoxWidth;
        private int GLB_intDefault通信_groupBoxHeight;
        private int GLB_intDefault送信データ_textBoxWidth;
        private int GLB_intDefaultReceiveData_listBoxWidth;
        private int GLB_intDefaultReceiveData_listBoxHeight;

        public string PUB_strCurrentPath = "";          //アプリを実行したフォルダ名
        /// <summary>
        /// Resize does nothing until Load has captured the default sizes and set this.
        /// </summary>
        private bool GLB_boolInitializeDone = false;

        /// <summary>
        /// Set on close; WaitTime_mSec and the retry loop in TCP送受信 check it so they can return
        /// while the form shuts down.
        /// </summary>
        private bool GLB_bool_Exit_Wait = false;

        /// <summary>
        /// These two hold the network parameters between the file and the text boxes: filled by
        /// Network_Param読み込み or the defaults, and written by Network_Param保存.
        /// </summary>
        private string GLB_strIP_Address_textBox = "";
        private string GLB_strTCP_PortNumber_textBox = "";
        /// <summary>
        /// The last exception message from a send or receive, printed to the list box by Access_TCP
        /// or TCP送受信.
        /// </summary>
        private string GLB_strErrorMessage = "";

        /// <summary>
        /// Shared by connect, send, receive and disconnect. Network接続 keeps using the client while
        /// it reports Connected.
        /// </summary>
        private TcpClient tcpClient;
        private NetworkStream networkStream;
        /// <summary>
        /// Turned true by Wait_timer_Tick to end the wait loop in WaitTime_mSec.
        /// </summary>
        private bool GLB_boolElapseTime = false;
        /// <summary>
        /// Busy flag for one send/receive. The waits call Application.DoEvents, so a second button
        /// click can arrive mid-exchange, and this flag makes it return at once.
        /// </summary>
        private bool GLB_boolFlag_Access_TCP = false;

        //コンストラクタ
        public Access_Network_IP_Form()
        {
            InitializeComponent();
        }

        private void Access_Network_IP_Form_Load(object sender, EventArgs e)
        {
            //EXEファイルのあるフォルダを取得
            string strProgramName = "Access_Network_IP.exe";
            string strFullPathName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, strProgramName);
            // Combining the program name and then cutting the same number of characters off leaves
            // the base directory ending in a separator, so file names can be appended directly.
            PUB_strCurrentPath = strFullPathName.Substring(0, strFullPathName.Length - strProgramName.Length);

            Screen myScreen = Screen.PrimaryScreen;
            if (this.Height > (myScreen.Bounds.Height - 60))
            {
                // Changing Height here can raise Resize, which is ignored because
                // GLB_boolInitializeDone is still false. The defaults below are read after this
                // clamp.
                this.Height = (myScreen.Bounds.Height - 60);
                this.AutoScroll = true;
            }

            //フォームリサイズ用にデフォルトサイズを取得
            GLB_intDefaultFormWidth = this.Width;
            GLB_intDefaultFormHeight = this.Height;
            GLB_intDefault通信_groupBoxWidth = 通信_groupBox.Width;
            GLB_intDefault通信_groupBoxHeight = 通信_groupBox.Height;
            GLB_intDefault送信データ_textBoxWidth = 送信データ_textBox.Width;
            GLB_intDefaultReceiveData_listBoxWidth = ReceiveData_listBox.Width;
            GLB_intDefaultReceiveData_listBoxHeight = ReceiveData_listBox.Height;

            // Must run before the two text boxes are filled, because it sets the strings they
            // copy.
            Network_Param初期化();

            IP_Address_textBox.Text = GLB_strIP_Address_textBox;
            TCP_PortNumber_textBox.Text = GLB_strTCP_PortNumber_textBox;

            // Set last so Resize only acts once every default size is known.
            GLB_boolInitializeDone = true;
        }

        private void Access_Network_IP_Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Raised before anything else so any wait loop or retry loop still running on the
            // stack exits instead of waiting on a timer that is about to stop.
            GLB_bool_Exit_Wait = true;
            Wait_timer.Enabled = false;     //終了時に Interval が残っていると終了できない（イベント発生し終了できない）
            GLB_boolElapseTime = true;      //WaitTime_mSecの待ち合わせループを抜ける

            Network切断();

            if (Wait_timer.Enabled)
            {
                Wait_timer.Enabled = false;     //終了時に Interval が残っていると終了できない（イベント発生し終了できない）
            }
            GLB_boolElapseTime = true;      //WaitTime_mSecの待ち合わせループを抜ける
                                            //アプリの終了時にネットワークパラメータを保存
            GLB_strIP_Address_textBox = IP_Address_textBox.Text;
            GLB_strTCP_PortNumber_textBox = TCP_PortNumber_textBox.Text;
            try
            {
                string strFileName = PUB_strCurrentPath + @"Network_Param.txt";
                // Network_Param保存 reports its own error first; this message follows it on a
                // nonzero result or an exception.
                int intResult = Network_Param保存(strFileName);
                if (intResult != 0)
                {
                    MessageBox.Show("Network_Paramの保存に失敗しました。");
                    return;
                }
            }
            catch
            {
                MessageBox.Show("Network_Paramの保存に失敗しました。");
            }
        }

        /// <summary>
        /// Only grows the controls. When the form is 20 px wider than its default, the group box,
        /// send text box and list box each become 20 px wider than their defaults. A size below the
        /// default leaves that dimension unchanged.
        /// </summary>
        private void Access_Network_IP_Form_Resize(object sender, EventArgs e)
        {
            if (GLB_boolInitializeDone == false)
            {
                return;
            }

            //フォームが大きくなったときに、オブジェクトサイズも変更
            if (this.Width >= GLB_intDefaultFormWidth)
            {
                int intWidthDifference = this.Width - GLB_intDefaultFormWidth;
                通信_groupBox.Width = GLB_intDefault通信_groupBoxWidth + intWidthDifference;
                送信データ_textBox.Width = GLB_intDefault送信データ_textBoxWidth + intWidthDifference;
                ReceiveData_listBox.Width = GLB_intDefaultReceiveData_listBoxWidth + intWidthDifference;
            }
            if (this.Height >= GLB_intDefaultFormHeight)
            {
                int intHeightDifference = this.Height - GLB_intDefaultFormHeight;
                通信_groupBox.Height = GLB_intDefault通信_groupBoxHeight + intHeightDifference;
                ReceiveData_listBox.Height = GLB_intDefaultReceiveData_listBoxHeight + intHeightDifference;
            }
        }

        //前回の設定を読み込む
        private void Network_Param初期化()
        {
            // The same path Network_Param保存 writes on close.
            string strFileName = PUB_strCurrentPath + @"Network_Param.txt";

            //ファイルがあれば読み込む
            if (File.Exists(strFileName))
            {
                // On success both fields come from the file. If the file is missing or any read
                // fails, the fixed defaults below replace anything partly read.
                int intResult = Network_Param読み込み(strFileName);
                if (intResult == 0)
                {
                    return;
                }
            }

            //強制初期化
            GLB_strIP_Address_textBox = "192.168.4.1";
            GLB_strTCP_PortNumber_textBox = "50000";
        }

        // ファイルを読み込んで情報を取得
        private int Network_Param読み込み(string strFileName)
        {
            FileStream fs;
            try
            {
                // Opened and closed once only to surface an open error with a message before the
                // StreamReader is created.
                fs = File.OpenRead(strFileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 1;
            }
            fs.Close();
            fs.Dispose();

            StreamReader sr = new StreamReader(strFileName);

            try
            {
                // The first line is the IP address and the second is the port. Lines after the
                // second are ignored.
                string strRead = sr.ReadLine();
                if (strRead == null)
                {
                    MessageBox.Show("ファイルが正しくありません。");
                    sr.Close();
                    return 1;
                }
                GLB_strIP_Address_textBox = strRead;

                strRead = sr.ReadLine();
                if (strRead == null)
                {
                    MessageBox.Show("ファイルが正しくありません。");
                    sr.Close();
                    return 1;
                }
                GLB_strTCP_PortNumber_textBox = strRead;
            }
            catch (Exception ex2)
            {
                sr.Close();
                MessageBox.Show(ex2.Message);
                return 1;
            }
            sr.Close();
            return 0;
        }

        //ファイルを保存
        private int Network_Param保存(string strFileName)
        {
            //前回のファイルが存在するならばバックアップファイルに変更

            if (File.Exists(strFileName))
            {
                // Opening once checks that the existing file is readable before it is renamed.
                FileStream fs;
                try
                {
                    fs = File.OpenRead(strFileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return 1;
                }
                fs.Close();
                fs.Dispose();

                // The last three characters are replaced, so "Network_Param.txt" becomes
                // "Network_Param.old".
                String strBackUpFileName = strFileName.Substring(0, strFileName.Length - 3) + "old";

                try
                {
                    // Any older backup is deleted first, because File.Move throws when the
                    // destination already exists.
                    if (File.Exists(strBackUpFileName))
                    {
                        File.Delete(strBackUpFileName);
                    }
                    File.Move(strFileName, strBackUpFileName);
                }
                catch (Exception ex2)
                {
                    MessageBox.Show(ex2.ToString());
                    return 1;
                }
            }

            // FileMode.Create makes a new file or empties an existing one. After the move above, a
            // new file is always made.
            StreamWriter sw = new StreamWriter(new FileStream(strFileName, FileMode.Create));

            try
            {
                sw.WriteLine(GLB_strIP_Address_textBox);
                sw.WriteLine(GLB_strTCP_PortNumber_textBox);
            }
            catch (Exception ex)
            {
                sw.Close();
                MessageBox.Show(ex.Message);
                return 1;
            }
            sw.Close();
            return 0;
        }

        //接続：接続済みならばそのまま使い続ける
        //戻り値：0=接続完了、2=アドレスエラー、3=ポート番号エラー
        //        4=接続エラー
        public int Network接続()
        {
            // Validates the address and port from the text boxes, then opens a blocking TcpClient
            // connection and keeps its stream in networkStream. An existing client that still
            // reports Connected is returned with 0 and is not checked again.
            IPAddress ipAddress = new IPAddress(0);
            int intTcpPortNumber = 0;
            int intResult = 1;

            //楽天モビルなどの場合、電波が切れると TCP のコネクションが切れて（Close状態）
            //再接続しないと通信できない状態になる。
            //対策：接続状態を毎回確認して、Close状態だったらコネクション削除
            if (tcpClient != null)
            {
                try
                {
                    if (tcpClient.Connected)
                    {
                        //接続状態ならばそのまま使い続ける
                        return 0;
                    }
                }
                catch
                {
                    //接続状態が取得できないってことは終了して良い
                    tcpClient = null;
                }
            }

            String strIP_Address = IP_Address_textBox.Text;
            String strTCP_PortNumber = TCP_PortNumber_textBox.Text;
            //IP Addressチェック
            if (IPAddress.TryParse(strIP_Address, out ipAddress) == true)
            {
                //Port Number チェック
                if (int.TryParse(strTCP_PortNumber, out intTcpPortNumber) == true)
                {
                    // TryParse accepts any int, so this limits the port to 0–65535. Unlike the
                    // parse failures, which go to the list box, this case shows a message box.
                    if (intTcpPortNumber > 65535 || intTcpPortNumber < 0)
                    {
                        MessageBox.Show("TCP Port Numberは65535以下を指定してください。");
                        return 3;
                    }

                    //マウスをビジー状態にする
                    Cursor.Current = Cursors.WaitCursor;
                    //Network接続
                    try
                    {
                        // This constructor resolves the host and connects before returning, so the
                        // UI thread waits here until the connection is made or fails.
                        tcpClient = new TcpClient(strIP_Address, intTcpPortNumber);
                        networkStream = tcpClient.GetStream();
                        
                        //マウスをビジー状態を戻す
                        Cursor.Current = Cursors.Default;
                        intResult = 0;
                    }
                    catch (ArgumentNullException ex)
                    {
                        SetReceiveData_listBox(ex.Message);
                        intResult = 4;
                    }
                    catch (SocketException ex2)
                    {
                        SetReceiveData_listBox(ex2.Message);
                        intResult = 4;
                    }
                }
                else
                {
                    SetReceiveData_listBox("ポート番号が正しくありません。");
                    intResult = 3;
                }
            }
            else
            {
                SetReceiveData_listBox("サーバアドレスが正しくありません。");
                intResult = 2;
            }
            // Access_TCP stops the retries on 2 and 3, and retries on 4, a connect failure.
            return intResult;
        }

        //戻り値：0=成功、1=コネクション終了しているが0に該当しない、4=エラー検知
        public int Network切断()
        {
            // Closes the stream, if any, and then the client. A null client counts as already
            // disconnected and gives 0. Neither field is set back to null afterwards.
            int intResult = 1;      //コネクションは終了しているが0だった（設計者が意図してない）
            try
            {
                if (tcpClient == null)
                {
                    return 0;
                }

                // A client that is no longer Connected is closed too, but the result stays 1.
                // Network接続 then replaces it on the next attempt.
                if (tcpClient.Connected)
                {
                    //NetworkStreamが正しく作成されないことがあるため
                    if (networkStream != null)
                    {
                        networkStream.Close();
                    }
                    tcpClient.Close();
                    intResult = 0;
                }
                else
                {
                    tcpClient.Close();
                }
            }
            catch
            {
                SetReceiveData_listBox("TCPコネクション切断に失敗しました。");
                intResult = 4;
            }
            return intResult;
        }


        //受信データの取得
        //戻り値："" = 失敗、それ以外は受信データ
        private string Network受信(int intTimeout)
        {
            // One Read call collects whatever has arrived, up to 4096 bytes; a longer reply is cut
            // at that point.
            byte[] bytes = new byte[4096];
            int intResultLength = 0;
            int intResult = 0;              //0=正常、1=受信中にエラー

            // Set on every call because the timeout comes from the caller (3000 ms from the
            // button). A read that times out throws IOException, which is caught below.
            networkStream.ReadTimeout = intTimeout;
            try
            {
                intResultLength = networkStream.Read(bytes, 0, bytes.Length);
            }
            catch (ArgumentNullException ex)
            {
                GLB_strErrorMessage = ex.Message;
                intResult = 1;                      //エラー検知
            }
            catch (SocketException ex)
            {
                GLB_strErrorMessage = ex.Message;
                intResult = 1;                      //エラー検知
            }
            catch (IOException ex)
            {
                GLB_strErrorMessage = ex.Message;
                intResult = 1;                      //エラー検知
            }
            if (intResult != 0)
            {
                // A Read that returns 0 bytes, as when the peer closes, also ends up as "" from
                // the conversion, so callers treat it as a failure too.
                return ("");
            }
            else
            {
                //受信データを文字列に変換
                return ASCII文字表示データ作成_TCP(intResultLength, bytes);
            }
        }

        //TCP送受信
        //戻り値："" = 失敗、それ以外は受信データ
        public string TCP送受信(string strCommand, int intTimeout)
        {
            //送信データセット
            送信データ作成.送信データ sSendData = new 送信データ作成.送信データ(strCommand);
            // The send bytes are built once and reused for every attempt.
            if (sSendData.intResult != 0)
            {
                return "";
            }
            // Cleared so that only errors from this call are reported at the end.
            GLB_strErrorMessage = "";

            //通信失敗した場合のため、5回通信リトライ
            int intCom連続送受信 = 5;
            string strReturnData = "";
            for (int i = 0; i < intCom連続送受信; i++)
            {
                // The reply text is made only of printable ASCII and %XX escapes, so it can never
                // equal the Japanese sentinel string checked next.
                strReturnData = Access_TCP(sSendData.byteSendData, sSendData.intSendLength, intTimeout);
                if (strReturnData == "接続パラメータエラー")
                {
                    return strReturnData;
                }

                // The form may have closed while Access_TCP was waiting inside DoEvents.
                if (GLB_bool_Exit_Wait == true)
                {
                    return "";
                }
                if (strReturnData != "")
                {
                    break;
                }
                //応答がなかった場合　
                WaitTime_mSec(200);
                if (GLB_bool_Exit_Wait == true)
                {
                    return "";
                }
            }
            if (strReturnData == "")
            {   //通信失敗
                if (GLB_strErrorMessage != "")
                {
                    SetReceiveData_listBox(GLB_strErrorMessage);
                }
                SetReceiveData_listBox("-----TCP通信失敗-----");
                MessageBox.Show("5秒以上待ってからもう一度操作してください。");
            }
            return strReturnData;
        }

        //引数：intSendLength    送信データ数
        //      intTimeout       送信〜受信完了までのタイムアウト
        //      byteCommand      送信データ
        //戻り値：""             失敗（受信データなし）、文字列   受信データ
        private string Access_TCP(byte[] byteCommand, int intSendLength, int intTimeout)
        {
            // Makes one attempt: connect or reuse, write intSendLength bytes, read one reply. It
            // returns the reply text, "" on a failure that may be retried, or the sentinel for bad
            // address or port input.
            int intResult;
            string strRevData;

            intResult = Network接続();
            if (intResult != 0)
            {
                if ((intResult == 2) || (intResult == 3))
                {
                    return "接続パラメータエラー";
                }
                else
                {
                    // A connect failure (result 4) pauses 2 seconds before TCP送受信 tries again.
                    SetReceiveData_listBox("TCP接続エラー　：　再試行");
                    WaitTime_mSec(2000);
                    return "";
                }
            }
            else
            {
                try
                {
                    // A failed write returns "" without disconnecting. The next attempt then keeps
                    // the client if it still reports Connected.
                    networkStream.Write(byteCommand, 0, intSendLength);
                }
                catch (ArgumentNullException ex)
                {
                    GLB_strErrorMessage = ex.Message;
                    SetReceiveData_listBox("TCP送信エラー　：　再試行");
                    return "";
                }
                catch (IOException ex)
                {
                    GLB_strErrorMessage = ex.Message;
                    SetReceiveData_listBox("TCP送信エラー　：　再試行");
                    return "";
                }

                //受信
                strRevData = Network受信(intTimeout);
                if (strRevData == "")
                {
                    SetReceiveData_listBox(GLB_strErrorMessage);
                    SetReceiveData_listBox("TCP受信エラー　：　再試行");

                    // Dropping the connection here makes the next attempt build a fresh one
                    // instead of reusing a stream whose reply failed.
                    Network切断();
                    WaitTime_mSec(2000);
                }
                return strRevData;
            }
        }

        //指定時間だけ待ち合わせるための関数
        //intWait_mSec：待ち合わせる時間（msec）
        private void Wait_timer_Tick(object sender, EventArgs e)
        {
            // Turning the timer off first makes it fire only once per wait.
            Wait_timer.Enabled = false;     //間違った同時アクセスを防止
            GLB_boolElapseTime = true;      //WaitTime_mSecの待ち合わせループを抜ける
        }
        /// <summary>
        /// Busy-waits on the UI thread while pumping messages, so the form stays responsive. It
        /// returns when the timer ticks or when the form closes. Timer.Interval must be at least 1;
        /// callers pass 200 or 2000.
        /// </summary>
        public void WaitTime_mSec(int intWait_mSec)
        {
            GLB_boolElapseTime = false;
            Wait_timer.Interval = intWait_mSec;
            Wait_timer.Enabled = true;
            do
            {
                //ループ中にアプリ終了されたらループを抜けて終了できるようにする
                if (GLB_bool_Exit_Wait == true)
                {
                    break;
                }
                // Processes pending UI messages here, including Tick and button clicks. That is
                // why 送信_button_Click guards itself with GLB_boolFlag_Access_TCP.
                Application.DoEvents();
            } while (GLB_boolElapseTime == false);
            Wait_timer.Enabled = false;     //間違った同時アクセスを防止
            // Reset so the next call starts from a clear flag.
            GLB_boolElapseTime = false;
        }

        //送信データチェック
        //strSendData
        //戻り値：　0= OK     送信データあり
        //　　　　　1= NG     送信データが正しくない
        private int 送信データチェック(string strSendData)
        {
            //送信ｺﾏﾝﾄﾞ
            if (strSendData == "")
            {
                MessageBox.Show("送信データが入力されていません。");
                return 1;
            }

            //ASCII文字だけ入力されているかチェック
            for (int i = 0; i < strSendData.Length; i++)
            {
                try
                {
                    // Only checks that each character code fits in a byte (0–255). Convert.ToByte
                    // throws for anything above that.
                    Convert.ToByte(Convert.ToChar(strSendData.Substring(i, 1)));
                }
                catch
                {
                    MessageBox.Show("ASCII文字以外は入力できません。");
                    return 1;
                }
            }

            //文字数チェック
            if (strSendData != "")
            {
                // Converting here checks the %xx syntax and the byte count. For example, "AB%0D"
                // gives 3 bytes and passes, while "%G1" gives -1.
                CommonModules.ConvertPercentTo1Char sConv = new CommonModules.ConvertPercentTo1Char(strSendData);

                if (sConv.intConvertLength == -1)
                {
                    MessageBox.Show("%xxの使い方が正しくありません。");
                    return 1;
                }

                // The limit applies to bytes after conversion, so "%41" counts as 1, not 3.
                if (sConv.intConvertLength > 256)
                {
                    MessageBox.Show("送信データ数は 1 ～ 256 の範囲にしてください。");
                    return 1;
                }
            }
            return 0;
        }

         
        //ListBoxに長い文字列を表示させたい時には
        //特殊文字の変換を行わずに、改行文字が入った状態から SetReceiveData_listBox(stData) を使ってください。
        //intLength：データ有効数（マイナスは異常）
        //byteData　：データ
        private string ASCII文字表示データ作成_TCP(int intLength, byte[] byteData)
        {
            // Inverse of ConvertPercentTo1Char: '%' becomes "%25", bytes 0x20–0x7E stay as
            // themselves, and every other byte becomes "%" plus two uppercase hex digits. For
            // example, 0x41 0x0D 0x25 becomes "A%0D%25". Because CR turns into "%0D",
            // SetReceiveData_listBox never splits this output into lines.
            string strResult = "";

            try
            {
                for (int i = 0; i < intLength; i++)
                {
                    //'%'
                    if (byteData[i] == 0x25)
                    {
                        strResult = strResult + "%25";        //'%'は%25に置き換え
                    }
                    //ASCII文字(32 ～ 126)
                    else if ((byteData[i] >= 0x20) && (byteData[i] < 0x7f))
                    {
                        strResult = strResult + Convert.ToString(Convert.ToChar(byteData[i]));
                    }
                    else
                    {
                        strResult = strResult + "%" + byteData[i].ToString("X2");
                    }
                }
            }
            catch
            {
                // An intLength larger than the array ends up here and gives "", which callers read
                // as failure.
                return "";
            }

            return strResult;
        }

        //ReceiveData_listBoxに送信履歴を表示させる
        public void SetReceiveData_listBox(string strData)
        {
            if (strData == "")
            {
                return;
            }
            if (strData == null)
            {
                return;
            }

            // Each CR starts a new list entry. For example, "a\rb" adds "a" and "b", and empty
            // pieces are skipped.
            string[] splitArray = strData.Split('\r');
            ReceiveData_listBox.Enabled = false;
            for (int i = 0; i < splitArray.Length; i++)
            {
                // Checked before each add, so the list never holds more than 500 entries; the
                // oldest are dropped first.
                if (ReceiveData_listBox.Items.Count >= 500)
                {
                    //ListBoxが増えすぎたら削除
                    ReceiveData_listBox.Items.RemoveAt(0);
                }

                if (splitArray[i] != "")
                {
                    ReceiveData_listBox.Items.Add(splitArray[i]);
                }

                if (ReceiveData_listBox.Items.Count > 0)
                {
                    // Selecting the last item scrolls the list so the newest line is visible.
                    ReceiveData_listBox.SelectedIndex = ReceiveData_listBox.Items.Count - 1;
                }
            }
            ReceiveData_listBox.Enabled = true;
        }

        /// <summary>
        /// Validates the text, sends it with a 3000 ms receive timeout, and closes the connection
        /// after every exchange that got past the parameter check. The busy flag is cleared again
        /// on every path after it is set.
        /// </summary>
        private void 送信_button_Click(object sender, EventArgs e)
        {
            if (GLB_boolFlag_Access_TCP == true)
            {
                return;
            }

            //送信データチェック
            int intResult = 送信データチェック(送信データ_textBox.Text);
            if(intResult != 0)
            {
                return;
            }

            GLB_boolFlag_Access_TCP = true;
            string strSendData = 送信データ_textBox.Text;

            //送受信
            string strReceiveData = TCP送受信(strSendData, 3000);
            // With a bad address or port, no connection was opened; the message is already in the
            // list box.
            if (strReceiveData == "接続パラメータエラー")
            {
                GLB_boolFlag_Access_TCP = false;
            }
            else
            {
                Network切断();
                if (strReceiveData == "")
                {
                    MessageBox.Show("応答がありません。");
                    GLB_boolFlag_Access_TCP = false;
                }
                else
                {
                    SetReceiveData_listBox(strReceiveData);
                    GLB_boolFlag_Access_TCP = false;
                }
            }
        }
    }

    /// <summary>
    /// Entry point. WinForms needs the single-threaded apartment, and the form runs on this
    /// thread's message loop.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Access_Network_IP_Form());
        }
    }
}
