using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Headless Chromium (Debian's chromium) driven over its DevTools protocol: one page, as a user drives it
    /// (real mouse and keys), with the script errors it throws, the dialogs it opens and the windows it opens.
    /// </summary>
    public sealed class Chromium : IDisposable
    {
        private static readonly JavaScriptSerializer Json = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
        private readonly Process m_oProcess;
        private readonly string m_szProfile = Path.Combine(Path.GetTempPath(), "chromium-" + Guid.NewGuid().ToString("N"));
        private readonly ClientWebSocket m_oSocket = new ClientWebSocket();
        private readonly Dictionary<int, Dictionary<string, object>> m_oAnswers = new Dictionary<int, Dictionary<string, object>>();
        private readonly int m_iPort;
        private int m_iLastId, m_iLoads;

        /// <summary>Uncaught exceptions of the page's scripts (any frame).</summary>
        public readonly List<string> Errors = new List<string>();
        /// <summary>Those errors so far, joined for a test's message ("" when none).</summary>
        public string ErrorText()
        {
            lock (Errors) return string.Join(" | ", Errors);
        }
        /// <summary>The texts of the alert, confirm and prompt dialogs the page opened.</summary>
        public readonly List<string> Dialogs = new List<string>();
        /// <summary>How the next dialogs are answered: OK (true) or Cancel.</summary>
        public bool AcceptDialogs = true;

        public Chromium()
        {
            Directory.CreateDirectory(m_szProfile);
            m_oProcess = Process.Start(new ProcessStartInfo("chromium", "--headless --no-sandbox --disable-gpu --disable-quic --no-first-run " +
                "--disable-background-networking --disable-component-update --disable-sync --no-proxy-server --remote-allow-origins=* --disable-popup-blocking " +
                "--window-size=1280,1024 --remote-debugging-port=0 --user-data-dir=" + m_szProfile + " about:blank")
            { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true, EnvironmentVariables = { ["TMPDIR"] = m_szProfile } });
            m_oProcess.BeginErrorReadLine();
            m_oProcess.BeginOutputReadLine();
            string szPortFile = Path.Combine(m_szProfile, "DevToolsActivePort");
            for (int i = 0; i < 300 && !File.Exists(szPortFile); i++)
                Thread.Sleep(100);
            m_iPort = int.Parse(File.ReadAllLines(szPortFile)[0]);
            string szPage = null;
            foreach (Dictionary<string, object> oTarget in Targets())
                if ((string)oTarget["type"] == "page")
                    szPage = (string)oTarget["webSocketDebuggerUrl"];
            m_oSocket.ConnectAsync(new Uri(szPage), CancellationToken.None).Wait();
            new Thread(Receive) { IsBackground = true }.Start();
            Send("Page.enable");
            Send("Runtime.enable");
        }

        /// <summary>Opens the address and waits for its load event.</summary>
        public void Go(string pszUrl)
        {
            Loading(() => Send("Page.navigate", new Dictionary<string, object> { { "url", pszUrl } }));
        }

        /// <summary>Does what loads the page anew (a postback, a link) and waits for the new page's load event.</summary>
        public void Loading(Action poAction, int piTimeoutMs = 120000)
        {
            int iBefore = Volatile.Read(ref m_iLoads);
            poAction();
            for (int i = 0; i < piTimeoutMs / 100 && Volatile.Read(ref m_iLoads) == iBefore; i++)
                Thread.Sleep(100);
            Assert.True(Volatile.Read(ref m_iLoads) > iBefore, "the page did not load");
        }

        /// <summary>The value of a script expression in the page (promises awaited); a thrown exception fails the test.</summary>
        public object Eval(string pszExpression)
        {
            Dictionary<string, object> oResult = Send("Runtime.evaluate", new Dictionary<string, object>
                { { "expression", pszExpression }, { "returnByValue", true }, { "awaitPromise", true } });
            if (oResult.ContainsKey("exceptionDetails"))
                throw new InvalidOperationException(Describe((Dictionary<string, object>)oResult["exceptionDetails"]));
            Dictionary<string, object> oValue = (Dictionary<string, object>)oResult["result"];
            return oValue.ContainsKey("value") ? oValue["value"] : null;
        }

        /// <summary>Waits until the expression is true (an exception counts as false); false when it never is.</summary>
        public bool Wait(string pszExpression, int piTimeoutMs = 60000)
        {
            for (int i = 0; i < piTimeoutMs / 200; i++, Thread.Sleep(200))
                try { if (Eval("!!(" + pszExpression + ")").Equals(true)) return true; }
                catch (InvalidOperationException) { }
                catch (AggregateException) { }
            return false;
        }

        /// <summary>
        /// Clicks (or double-clicks) with the mouse the middle of the element the expression gives, in the page or in
        /// one of its frames of the same site.
        /// </summary>
        public void Click(string pszElement, int piClicks = 1)
        {
            object[] oPoint = (object[])Eval("(function(e){e.scrollIntoView({block:'center'});var r=e.getBoundingClientRect(),x=r.left+r.width/2,y=r.top+r.height/2," +
                "w=e.ownerDocument.defaultView;while(w.frameElement){var f=w.frameElement.getBoundingClientRect();x+=f.left;y+=f.top;w=w.parent;}return [x,y];})(" + pszElement + ")");
            for (int i = 1; i <= piClicks; i++)
                foreach (string szType in new[] { "mousePressed", "mouseReleased" })
                    Send("Input.dispatchMouseEvent", new Dictionary<string, object> { { "type", szType }, { "x", Convert.ToDouble(oPoint[0]) },
                        { "y", Convert.ToDouble(oPoint[1]) }, { "button", "left" }, { "clickCount", i } });
        }

        /// <summary>Types the text into the focused element, then presses Enter when asked.</summary>
        public void Type(string pszText, bool pbEnter = false)
        {
            if (pszText.Length > 0)
                Send("Input.insertText", new Dictionary<string, object> { { "text", pszText } });
            if (pbEnter)
                foreach (string szType in new[] { "rawKeyDown", "char", "keyUp" })
                    Send("Input.dispatchKeyEvent", new Dictionary<string, object> { { "type", szType }, { "key", "Enter" }, { "code", "Enter" },
                        { "windowsVirtualKeyCode", 13 }, { "nativeVirtualKeyCode", 13 }, { "text", "\r" } });
        }

        /// <summary>The addresses of the browser's open pages (the tested page and the windows it opened).</summary>
        public List<string> Windows()
        {
            List<string> lstUrls = new List<string>();
            foreach (Dictionary<string, object> oTarget in Targets())
                if ((string)oTarget["type"] == "page")
                    lstUrls.Add((string)oTarget["url"]);
            return lstUrls;
        }

        /// <summary>Sends a DevTools command to the page and returns its result.</summary>
        public Dictionary<string, object> Send(string pszMethod, Dictionary<string, object> poParams = null)
        {
            int iId = Interlocked.Increment(ref m_iLastId);
            Post(new Dictionary<string, object> { { "id", iId }, { "method", pszMethod }, { "params", poParams ?? new Dictionary<string, object>() } });
            lock (m_oAnswers)
            {
                DateTime dtEnd = DateTime.Now.AddMinutes(3);
                while (!m_oAnswers.ContainsKey(iId))
                {
                    Assert.True(DateTime.Now < dtEnd, pszMethod + " got no answer");
                    Monitor.Wait(m_oAnswers, 1000);
                }
                Dictionary<string, object> oAnswer = m_oAnswers[iId];
                m_oAnswers.Remove(iId);
                if (oAnswer.ContainsKey("error"))
                    throw new InvalidOperationException(pszMethod + ": " + Json.Serialize(oAnswer["error"]));
                return (Dictionary<string, object>)oAnswer["result"];
            }
        }

        private object[] Targets()
        {
            using (WebClient oClient = new WebClient())
                return (object[])Json.DeserializeObject(oClient.DownloadString("http://127.0.0.1:" + m_iPort + "/json/list"));
        }

        private void Post(Dictionary<string, object> poMessage)
        {
            byte[] btMessage = Encoding.UTF8.GetBytes(Json.Serialize(poMessage));
            lock (m_oSocket)
                m_oSocket.SendAsync(new ArraySegment<byte>(btMessage), WebSocketMessageType.Text, true, CancellationToken.None).Wait();
        }

        private void Receive()
        {
            byte[] btBuffer = new byte[1 << 16];
            try
            {
                while (m_oSocket.State == WebSocketState.Open)
                {
                    MemoryStream oMessage = new MemoryStream();
                    WebSocketReceiveResult oPart;
                    do
                    {
                        oPart = m_oSocket.ReceiveAsync(new ArraySegment<byte>(btBuffer), CancellationToken.None).Result;
                        oMessage.Write(btBuffer, 0, oPart.Count);
                    } while (!oPart.EndOfMessage);
                    Dictionary<string, object> oReceived = (Dictionary<string, object>)Json.DeserializeObject(Encoding.UTF8.GetString(oMessage.ToArray()));
                    if (oReceived.ContainsKey("id"))
                        lock (m_oAnswers)
                        {
                            m_oAnswers[(int)oReceived["id"]] = oReceived;
                            Monitor.PulseAll(m_oAnswers);
                        }
                    else
                        Event((string)oReceived["method"], (Dictionary<string, object>)oReceived["params"]);
                }
            }
            catch (Exception) { }
        }

        private void Event(string pszMethod, Dictionary<string, object> poParams)
        {
            switch (pszMethod)
            {
                case "Page.loadEventFired":
                    Interlocked.Increment(ref m_iLoads);
                    break;
                case "Runtime.exceptionThrown":
                    lock (Errors) Errors.Add(Describe((Dictionary<string, object>)poParams["exceptionDetails"]));
                    break;
                case "Page.javascriptDialogOpening":
                    lock (Dialogs) Dialogs.Add((string)poParams["message"]);
                    // answered without waiting: the page's script stands still until it is
                    Post(new Dictionary<string, object> { { "id", Interlocked.Increment(ref m_iLastId) }, { "method", "Page.handleJavaScriptDialog" },
                        { "params", new Dictionary<string, object> { { "accept", AcceptDialogs } } } });
                    break;
            }
        }

        private static string Describe(Dictionary<string, object> poDetails)
        {
            object oException;
            if (poDetails.TryGetValue("exception", out oException) && ((Dictionary<string, object>)oException).ContainsKey("description"))
                return (string)((Dictionary<string, object>)oException)["description"];
            return (string)poDetails["text"];
        }

        public void Dispose()
        {
            // Closed as a user closes it, its processes end before its profile (also its TMPDIR) is removed.
            try { Post(new Dictionary<string, object> { { "id", Interlocked.Increment(ref m_iLastId) }, { "method", "Browser.close" } }); } catch (AggregateException) { }
            try { if (!m_oProcess.WaitForExit(10000)) { m_oProcess.Kill(); m_oProcess.WaitForExit(10000); } } catch (InvalidOperationException) { }
            try { Directory.Delete(m_szProfile, true); } catch (IOException) { }
        }
    }
}
