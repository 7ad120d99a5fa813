/*
 * Decrypts an encrypted report definition into a plain output file, one chunk at a time. Decrypt
 * reads the input in blocks of CHUNK_SIZE plus the IV length. It runs each block through a new
 * CryptoStream built on one shared decryptor and appends the result to the output file, which is
 * created or truncated first.
 */
using System;
using System.Security.Cryptography;
using System.IO;

namespace HtmlExport
{
	public class DecryptManager
	{
		/// <summary>
		/// Each read takes CHUNK_SIZE plus the 16-byte IV length, so 1040 bytes; a 2500-byte input
		/// is read as 1040, 1040 and 420 bytes.
		/// </summary>
		private const int CHUNK_SIZE = 1024; 

		private RijndaelManaged rijndaelManaged = new RijndaelManaged();
		private byte[] key = new byte[32];
		private byte[] initVector = new byte[16];

		public DecryptManager()
		{

		}

		public void Decrypt(string dfrFileName, string rptFileName)
		{
			byte[] fileContent ;//first decrypted file part buffer
			Byte[] filePart = new Byte[CHUNK_SIZE + initVector.Length];
			Byte[] FilePart2 = null;
            ICryptoTransform decryptor = rijndaelManaged.CreateDecryptor(key,initVector);

            MemoryStream memoryStream = null;
            MemoryStream dataFileStream = null;
            CryptoStream dataStream = null;

            FileStream dfrFileStream = new FileStream(dfrFileName, FileMode.Open, FileAccess.Read);
            FileStream rptFileStream = new FileStream(rptFileName, FileMode.Create, FileAccess.Write);
            rptFileStream.SetLength(0);

            int bytesRead = 0;
            int length2 = 0;
            long endPosition = dfrFileStream.Length;
            long filePartFileIndex = 0;
            while (filePartFileIndex < endPosition)
            {
				bytesRead = dfrFileStream.Read(filePart, 0, CHUNK_SIZE + initVector.Length);
				if (bytesRead <= 0) break;

				dataFileStream = new MemoryStream();
				// Closing this stream flushes the final block and removes padding, so each chunk
				// is decrypted as a complete message of its own; a chunk that fails to decrypt
				// throws out of Decrypt.
				dataStream = new CryptoStream(dataFileStream, decryptor, CryptoStreamMode.Write);
				dataStream.Write(filePart, 0, bytesRead);
				dataStream.Flush();
				dataStream.Close();

				fileContent = (byte[])dataFileStream.ToArray();

				memoryStream = new MemoryStream(fileContent);
				memoryStream.Position = 0;
				FilePart2 = new byte[fileContent.Length]; 
				length2 = memoryStream.Read(FilePart2, 0, fileContent.Length);
				// An empty decrypted chunk ends the copy even if input bytes remain.
				if (length2 <= 0) break;

				rptFileStream.Write(FilePart2, 0, length2);
				memoryStream.Close();        

				filePartFileIndex += bytesRead;
            }

            dfrFileStream.Close();
            rptFileStream.Flush();
            rptFileStream.Close();
        }
	}
}
