// Stand-in backend's HTTPS side (the backend can't be had here): answers CONNECT on the proxy port and ends the TLS itself, so https hosts the code names (ucenter.account.example) are served too.
using System;
using System.Buffers;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Pipelines;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Connections;

namespace SunHouse.Server
{
    /// <summary>
    /// A Kestrel connection step on the proxy port. A connection that opens with
    /// "CONNECT host:443" (what an HTTPS_PROXY client sends) is answered "200 Connection
    /// established"; the TLS that follows is ended here with a certificate for that host, signed
    /// by a certificate authority made when the server starts, and the plain requests inside go on
    /// to the same handler as every other request (routed by their Host header). The authority's
    /// PEM file is written to CaFile; the client trusts it through SSL_CERT_FILE. Other
    /// connections pass through untouched.
    /// </summary>
    public sealed class TlsTunnel
    {
        private readonly X509Certificate2 authority;
        private readonly ConcurrentDictionary<string, X509Certificate2> leaves = new ConcurrentDictionary<string, X509Certificate2>(StringComparer.OrdinalIgnoreCase);

        public string CaFile { get; private set; }

        public TlsTunnel(string caFile)
        {
            using (RSA key = RSA.Create(2048))
            {
                CertificateRequest req = new CertificateRequest("CN=SunHouse backend stand-in CA", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                req.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
                req.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.KeyCertSign | X509KeyUsageFlags.CrlSign, true));
                req.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(req.PublicKey, false));
                authority = req.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
            }
            CaFile = caFile;
            File.WriteAllText(caFile, authority.ExportCertificatePem() + "\n");
        }

        private X509Certificate2 LeafFor(string host)
        {
            return leaves.GetOrAdd(host, h =>
            {
                using (RSA key = RSA.Create(2048))
                {
                    CertificateRequest req = new CertificateRequest("CN=" + h, key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                    SubjectAlternativeNameBuilder san = new SubjectAlternativeNameBuilder();
                    san.AddDnsName(h);
                    req.CertificateExtensions.Add(san.Build());
                    req.CertificateExtensions.Add(new X509BasicConstraintsExtension(false, false, 0, false));
                    req.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
                    byte[] serial = new byte[12];
                    RandomNumberGenerator.Fill(serial);
                    using (X509Certificate2 cert = req.Create(authority, DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddMonths(6), serial))
                    using (X509Certificate2 withKey = cert.CopyWithPrivateKey(key))
                    {
                        return X509CertificateLoader.LoadPkcs12(withKey.Export(X509ContentType.Pkcs12), null);
                    }
                }
            });
        }

        /// <summary>The connection step: tunnels CONNECT, passes anything else on.</summary>
        public async Task Run(ConnectionContext ctx, ConnectionDelegate next)
        {
            PipeReader input = ctx.Transport.Input;
            string host = null;
            while (true)
            {
                // A connection that has sent nothing yet is let go when the server stops, not held to the shutdown timeout.
                CancellationToken stopping = ctx.Features.Get<Microsoft.AspNetCore.Connections.Features.IConnectionLifetimeNotificationFeature>()?.ConnectionClosedRequested ?? CancellationToken.None;
                ReadResult read;
                using (CancellationTokenSource either = CancellationTokenSource.CreateLinkedTokenSource(ctx.ConnectionClosed, stopping))
                {
                    read = await input.ReadAsync(either.Token);
                }
                ReadOnlySequence<byte> buf = read.Buffer;
                if (buf.Length >= 8 || read.IsCompleted)
                {
                    string start = Encoding.ASCII.GetString(buf.Slice(0, Math.Min(8, buf.Length)).ToArray());
                    if (start != "CONNECT ")
                    {
                        input.AdvanceTo(buf.Start);
                        await next(ctx);
                        return;
                    }
                    SequencePosition? end = Find(buf);
                    if (end.HasValue)
                    {
                        string head = Encoding.ASCII.GetString(buf.Slice(0, end.Value).ToArray());
                        input.AdvanceTo(end.Value);
                        string target = head.Split('\n')[0].Split(' ')[1];
                        host = target.Contains(':') ? target.Substring(0, target.LastIndexOf(':')) : target;
                        break;
                    }
                    if (read.IsCompleted)
                    {
                        return;
                    }
                }
                input.AdvanceTo(buf.Start, buf.End);
            }
            await ctx.Transport.Output.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n"));
            SslStream ssl = new SslStream(new DuplexStream(ctx.Transport), false);
            try
            {
                await ssl.AuthenticateAsServerAsync(new SslServerAuthenticationOptions { ServerCertificate = LeafFor(host) }, ctx.ConnectionClosed);
            }
            catch (Exception)
            {
                await ssl.DisposeAsync();
                return;
            }
            IDuplexPipe original = ctx.Transport;
            ctx.Transport = new DuplexPipe(PipeReader.Create(ssl), PipeWriter.Create(ssl));
            try
            {
                await next(ctx);
            }
            finally
            {
                ctx.Transport = original;
                await ssl.DisposeAsync();
            }
        }

        /// <summary>The position just after the blank line ending the CONNECT head, if it has arrived.</summary>
        private static SequencePosition? Find(ReadOnlySequence<byte> buf)
        {
            SequenceReader<byte> r = new SequenceReader<byte>(buf);
            if (r.TryReadTo(out ReadOnlySequence<byte> _, new byte[] { 13, 10, 13, 10 }, true))
            {
                return r.Position;
            }
            return null;
        }

        private sealed class DuplexPipe : IDuplexPipe
        {
            public DuplexPipe(PipeReader input, PipeWriter output)
            {
                Input = input;
                Output = output;
            }

            public PipeReader Input { get; private set; }
            public PipeWriter Output { get; private set; }
        }

        /// <summary>The connection's pipe pair as one stream, for SslStream.</summary>
        private sealed class DuplexStream : Stream
        {
            private readonly Stream reader;
            private readonly Stream writer;

            public DuplexStream(IDuplexPipe pipe)
            {
                reader = pipe.Input.AsStream(true);
                writer = pipe.Output.AsStream(true);
            }

            public override bool CanRead { get { return true; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return true; } }
            public override long Length { get { throw new NotSupportedException(); } }
            public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

            public override void Flush()
            {
                writer.Flush();
            }

            public override Task FlushAsync(CancellationToken cancellationToken)
            {
                return writer.FlushAsync(cancellationToken);
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                return reader.Read(buffer, offset, count);
            }

            public override ValueTask<int> ReadAsync(Memory<byte> buffer, CancellationToken cancellationToken = default)
            {
                return reader.ReadAsync(buffer, cancellationToken);
            }

            public override Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
            {
                return reader.ReadAsync(buffer, offset, count, cancellationToken);
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                writer.Write(buffer, offset, count);
                writer.Flush();
            }

            public override async ValueTask WriteAsync(ReadOnlyMemory<byte> buffer, CancellationToken cancellationToken = default)
            {
                await writer.WriteAsync(buffer, cancellationToken);
                await writer.FlushAsync(cancellationToken);
            }

            public override async Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
            {
                await writer.WriteAsync(buffer, offset, count, cancellationToken);
                await writer.FlushAsync(cancellationToken);
            }

            public override long Seek(long offset, SeekOrigin origin)
            {
                throw new NotSupportedException();
            }

            public override void SetLength(long value)
            {
                throw new NotSupportedException();
            }
        }
    }
}
