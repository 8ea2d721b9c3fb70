/*
 * Runs one server-side WebSocket connection over an accepted TcpClient. Handshake reads the
 * client's HTTP upgrade request and answers with a 101 response. It must run before
 * StartReceiveLoop, because the loop reads every following byte as a frame header.
 * StartReceiveLoop then blocks its thread, decoding frames and raising MessageReceived for each
 * text payload until the peer closes or a read fails. Send writes single unmasked text frames on
 * the same NetworkStream, and failures in Send or the loop close the client.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

namespace GarroRa.Forms
{
    public class WebSocketSession
    {
        private TcpClient _client;
        private NetworkStream _stream;
        public string SessionID { get; private set; }

        /// <summary>
        /// Raised on the thread running StartReceiveLoop, once per non-empty text frame, with the
        /// payload decoded as UTF-8.
        /// </summary>
        public event Action<WebSocketSession, string> MessageReceived;

        public WebSocketSession(TcpClient client)
        {
            _client = client;
            _stream = client.GetStream();
            SessionID = Guid.NewGuid().ToString();
        }

        public void Send(string message)
        {
            try
            {
                byte[] responseBytes = Encoding.UTF8.GetBytes(message);
                var frame = new System.Collections.Generic.List<byte>();
                
                // FIN 비트 + 텍스트 프레임(0x81) 설정
                frame.Add(0x81);

                // 데이터 길이 처리 (126바이트 미만, 이상, 초과 처리)
                if (responseBytes.Length < 126)
                {
                    // Lengths 0 to 125 fit directly in the seven length bits, and the mask bit
                    // stays clear because server frames are not masked.
                    frame.Add((byte)responseBytes.Length);
                }
                else if (responseBytes.Length < 65536)
                {
                    // Marker 126 means a 16-bit length follows, so a 300-byte message gives the
                    // bytes 126, 0x01, 0x2C.
                    frame.Add(126);
                    // 빅을 엔디안 방식으로 길이 정보 추가
                    frame.Add((byte)((responseBytes.Length >> 8) & 255));
                    frame.Add((byte)(responseBytes.Length & 255));
                }
                else
                {
                    // Marker 127 means a 64-bit length follows, and since an int length never
                    // exceeds 32 bits, the high four bytes stay zero.
                    frame.Add(127);
                    frame.Add(0); frame.Add(0); frame.Add(0); frame.Add(0); // 32비트 길이 공간
                    // 빅을 엔디안 방식으로 길이 정보 추가
                    frame.Add((byte)((responseBytes.Length >> 24) & 255));
                    frame.Add((byte)((responseBytes.Length >> 16) & 255));
                    frame.Add((byte)((responseBytes.Length >> 8) & 255));
                    frame.Add((byte)(responseBytes.Length & 255));
                }

                // 실제 메시지 데이터 추가
                frame.AddRange(responseBytes);

                // 네트워크 스트림 전송
                byte[] finalFrame = frame.ToArray();
                // A failure here, such as a closed socket, lands in the catch and closes the
                // client, so callers see no exception.
                _stream.Write(finalFrame, 0, finalFrame.Length);
            }
            catch { Close(); }
        }

        public void Close()
        {
            try { _client.Close(); } catch { }
        }

        /// <summary>
        /// Loops over partial reads until exactly count bytes fill the start of target, and returns
        /// false once Read reports end of stream.
        /// </summary>
        private bool ReadFully(byte[] target, int count)
        {
            int total = 0;
            while (total < count)
            {
                int n = _stream.Read(target, total, count - total);
                if (n <= 0) return false;
                total += n;
            }
            return true;
        }

        public bool Handshake()
        {
            try
            {
                byte[] buffer = new byte[4096];
                // Only this one read of up to 4096 bytes is taken as the request, and anything not
                // starting with GET returns false.
                int bytes = _stream.Read(buffer, 0, buffer.Length);
                string request = Encoding.UTF8.GetString(buffer, 0, bytes);

                if (new Regex("^GET").IsMatch(request))
                {
                    // Sec-WebSocket-Key 값 추출
                    string key = new Regex("Sec-WebSocket-Key: (.*)").Match(request).Groups[1].Value.Trim();
                    // 보안 수락키 생성 (GUID 고정값 + SHA1 암호화 + Base64 인코딩)
                    string responseAccept = Convert.ToBase64String(System.Security.Cryptography.SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
                    
                    string r = "\r\n";
                    byte[] response = Encoding.UTF8.GetBytes("HTTP/1.1 101 Switching Protocols" + r
                        + "Connection: Upgrade" + r
                        + "Upgrade: websocket" + r
                        + "Sec-WebSocket-Accept: " + responseAccept + r + r);
                    
                    _stream.Write(response, 0, response.Length);
                    return true;
                }
            }
            catch { }
            return false;
        }

        public void StartReceiveLoop()
        {
            byte[] buffer = new byte[8192];
            try
            {
                while (_client.Connected)
                {
                    if (!ReadFully(buffer, 2)) break;

                    // The low four bits of the first byte are the opcode: 0x1 is text and 0x8 is
                    // close, while payloads of other opcodes are read and discarded.
                    int opcode = buffer[0] & 0b00001111;
                    bool mask = (buffer[1] & 0b10000000) != 0;
                    long msglen = buffer[1] & 0b01111111;

                    if (opcode == 0x8) { Close(); break; } // 연결 종료 핸들링

                    if (msglen == 126)
                    {
                        if (!ReadFully(buffer, 2)) break;
                        msglen = ((buffer[0] << 8) + buffer[1]);
                    }
                    else if (msglen == 127)
                    {
                        if (!ReadFully(buffer, 8)) break;
                        // Only the low four of the eight length bytes are combined. If the top bit
                        // of buffer[4] is set, the int shift makes msglen negative, and the next
                        // check then closes.
                        msglen = (buffer[7] | (buffer[6] << 8) | (buffer[5] << 16) | (buffer[4] << 24));
                    }

                    if (msglen < 0) { Close(); break; }

                    byte[] key = new byte[4];
                    // The four-byte masking key is present only when the mask bit is set.
                    if (mask && !ReadFully(key, 4)) break;

                    if (msglen > 0)
                    {
                        byte[] data;
                        using (var received = new MemoryStream())
                        {
                            long bytesRead = 0;
                            // 네트워크 상태에 따라 모든 데이터가 한 번에 오지 않을 수 있으므로 완전 수신 보장
                            while (bytesRead < msglen)
                            {
                                // The 8192-byte buffer is reused per chunk, and each read asks for
                                // at most the remaining length so bytes of the next frame stay
                                // unread.
                                int read = _stream.Read(buffer, 0, (int)Math.Min(buffer.Length, msglen - bytesRead));
                                // If the stream ends early, data holds only the bytes received and
                                // is still processed.
                                if (read <= 0) break;
                                received.Write(buffer, 0, read);
                                bytesRead += read;
                            }
                            data = received.ToArray();
                        }

                        if (mask)
                        {
                            // Unmasking XORs each byte with key[i % 4], so payload byte 5 uses
                            // key[1].
                            for (int i = 0; i < data.Length; i++) data[i] ^= key[i % 4];
                        }

                        if (opcode == 0x1) // 텍스트
                        {
                            string msg = Encoding.UTF8.GetString(data);
                            if (MessageReceived != null) MessageReceived(this, msg);
                        }
                    }
                }
            }
            catch { Close(); }
        }
    }
}
