/*
 * Holds one remote screen frame as packed 16-bit RGB565 words and applies incoming update records
 * to it. ReadFrom reads a record type, then either decodes a whole frame or copies a previous
 * compatible frame and overwrites only the rows or row segments that were sent. Every data block
 * is read into m_ReadBuffer and decoded as (repeat count, value) word pairs into m_BitmapBuffer at
 * a pixel offset. GenerateBitmap and WriteTo(Bitmap) expand the words into a 32-bit Bitmap through
 * LockBits, while WriteTo(Stream) writes the raw words.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

using MeltaRel.Common;
using MeltaRel.Common.Exceptions;

namespace MeltaRel.RemoteDisplay.Internal
{
    internal class BitmapData
    {
        /// <summary>
        /// Values of the leading UInt32 of an update record; Palette is listed but ReadFrom throws
        /// on it.
        /// </summary>
        private enum ObjectType
        {
            Rect            = 0,
            Palette         = 1,
            RowUpdate       = 2,
            MultiWord       = 3
        }

        /// <summary>
        /// One word is one RGB565 pixel, or one repeat count or value in a data block.
        /// </summary>
        private const UInt16 m_WordSize = 2;
        /// <summary>
        /// A row number of 0xFFFF ends the list of row and multi-word records.
        /// </summary>
        private const UInt16 m_EndMarker = 0xFFFF;
        private const PixelFormat m_PixelFormat = PixelFormat.Format16bppRgb565;
        // The screen bitmap holds each RGB565 word expanded to a 0x00RRGGBB pixel.
        private const PixelFormat m_BitmapPixelFormat = PixelFormat.Format32bppRgb;

        private UInt32 m_Width;
        private UInt32 m_Height;
        private UInt32 m_ScreenDepth;

        private byte[] m_ReadBuffer;
        /// <summary>
        /// Upper bound for one data block: two words per pixel, the case of a run of length 1 for
        /// every pixel. For example, 320 × 240 gives 76,800 × 4 = 307,200 bytes.
        /// </summary>
        private UInt32 m_WorstCaseReadBufferSize;
        /// <summary>
        /// Persists between updates and holds width × height × (depth / 8) bytes. Decoding and
        /// conversion index it at two bytes per pixel.
        /// </summary>
        private byte[] m_BitmapBuffer;

        public BitmapData( BitmapHeader bitmapHeader)
        {
            m_Width = bitmapHeader.Width;
            m_Height = bitmapHeader.Height;
            m_ScreenDepth = bitmapHeader.ScreenDepth;
            
            UInt32 nrOfPixels           = m_Width * m_Height;
            m_WorstCaseReadBufferSize   = nrOfPixels * m_WordSize * 2;

            m_ReadBuffer = new byte[m_WorstCaseReadBufferSize];

            m_BitmapBuffer = new byte[nrOfPixels * ( m_ScreenDepth / 8 )];
        }

        public UInt32 Width
        {
            get { return m_Width; }
        }

        public UInt32 Height
        {
            get { return m_Height; }
        }

        public UInt32 ScreenDepth
        {
            get { return m_ScreenDepth; }
        }

        public PixelFormat PixelFormat
        {
            get { return m_PixelFormat; }
        }

        /// <summary>
        /// A Rect record rebuilds the whole frame and ignores original. RowUpdate and MultiWord
        /// first copy original, which must match in size and depth or CopyFrom throws, and then
        /// overwrite only the runs that were sent.
        /// </summary>
        public void ReadFrom( Stream inStream, BitmapData original )
        {
            BinaryReader reader = new BinaryReader(inStream);

            UInt32 objectType = reader.ReadUInt32();

            switch( (ObjectType)objectType )
            {
                case ObjectType.Rect:       ReadFullScreenUpdate(reader); break;
                case ObjectType.RowUpdate:  CopyFrom(original); ReadRowUpdates(reader); break;
                case ObjectType.MultiWord:  CopyFrom(original); ReadMultiWordUpdates(reader); break;

                // We should never receive screen buffer updates containing palettes, because these are
                // just due to transmission errors from the instrument.
                default: throw new RuntimeError("Unsupported object type received.");
            }
        }

        public bool IsCompatibleWith( BitmapData bitmapData )
        {
            return Width == bitmapData.Width &&
                   Height == bitmapData.Height &&
                   ScreenDepth == bitmapData.ScreenDepth &&
                   PixelFormat == bitmapData.PixelFormat;
        }

        public void CopyFrom( BitmapData bitmapData )
        {
            if( IsCompatibleWith( bitmapData ) )
            {
                bitmapData.m_BitmapBuffer.CopyTo(m_BitmapBuffer, 0);
            }
            else
            {
                throw new RuntimeError( "Incompatible bitmap data." );
            }
        }

        /// <summary>
        /// Writes only the raw RGB565 bytes, with no size or format header.
        /// </summary>
        public void WriteTo( Stream outStream )
        {
            BinaryWriter writer = new BinaryWriter(outStream);
            writer.Write(m_BitmapBuffer);
        }

        public void WriteTo( Bitmap bitmap )
        {
            CopyBitmapBufferToBitmap(bitmap);
        }

        /// <summary>
        /// Creates a new 32bpp bitmap at the frame size; the range check keeps the UInt32 sizes
        /// from wrapping when cast to Int32.
        /// </summary>
        public Bitmap GenerateBitmap()
        {
            Bitmap bitmap = null;

            if( m_Width <= Int32.MaxValue && m_Height <= Int32.MaxValue )
            {
                bitmap = new Bitmap( (Int32)m_Width, (Int32)m_Height, m_BitmapPixelFormat );
                CopyBitmapBufferToBitmap(bitmap);
            }
            else
            {
                throw new RuntimeError( "Bitmap dimensions out of range." );
            }
            
            return bitmap;
        }

        /// <summary>
        /// Record layout: a UInt32 word count, then 16 bytes of color table that are consumed so
        /// the data that follows lines up, then the run data decoded from pixel 0.
        /// </summary>
        private void ReadFullScreenUpdate( BinaryReader reader )
        {
            UInt32 nrOfWords = reader.ReadUInt32();

            byte[] colorTable = reader.ReadBytes(16);

            // No support for palette
            ReadDataBlock( reader, nrOfWords );

            DecompressDataBlock( nrOfWords, 0 );
        }

        /// <summary>
        /// Each record is a UInt16 row, a UInt16 word count and the data; decoding starts at row ×
        /// width, for example row 3 of a 320-wide frame starts at pixel 960.
        /// </summary>
        private void ReadRowUpdates( BinaryReader reader )
        {
            for( UInt16 rowNr = reader.ReadUInt16(); rowNr != m_EndMarker; rowNr = reader.ReadUInt16() )
            {
                UInt16 nrOfWords = reader.ReadUInt16();
                ReadDataBlock( reader, nrOfWords );

                DecompressDataBlock( nrOfWords, ((UInt32) rowNr ) * m_Width );
            }
        }

        /// <summary>
        /// Adds a word offset within the row, for example row 3, offset 10, width 320 starts at
        /// pixel 970. Runs continue linearly into the following rows.
        /// </summary>
        private void ReadMultiWordUpdates( BinaryReader reader )
        {
            for( UInt16 rowNr = reader.ReadUInt16(); rowNr != m_EndMarker; rowNr = reader.ReadUInt16() )
            {
                UInt16 wordOffset   = reader.ReadUInt16();
                UInt16 nrOfWords    = reader.ReadUInt16();

                ReadDataBlock( reader, nrOfWords );

                DecompressDataBlock( nrOfWords, ((UInt32) rowNr ) * m_Width + (UInt32) wordOffset );
            }
        }

        /// <summary>
        /// The byte count is computed in 64 bits so a large word count cannot wrap. ReadBytes may
        /// return fewer bytes at end of stream, and that shortfall surfaces as "Incomplete data
        /// block" during decoding.
        /// </summary>
        private void ReadDataBlock( BinaryReader reader, UInt32 nrOfWords )
        {
            UInt64 nrOfBytes = (UInt64)nrOfWords * m_WordSize;

            if( nrOfBytes > m_WorstCaseReadBufferSize )
            {
                throw new RuntimeError( "BitmapData read buffer too small." );
            }
            else if( nrOfBytes <= Int32.MaxValue )
            {
                m_ReadBuffer = reader.ReadBytes( (Int32)nrOfBytes );
            }
            else
            {
                throw new RuntimeError( "Size too large." );
            }
        }

        /// <summary>
        /// Each pair is a repeat count followed by a pixel value, for example (3, 0xF800) writes
        /// three red pixels. nrOfWords counts both words of every pair, so an odd count always ends
        /// in "Incomplete data block". A zero repeat count writes nothing.
        /// </summary>
        private void DecompressDataBlock( UInt32 nrOfWords, UInt32 wordOffset )
        {
            Int32 readBufferPos = 0;

            if( wordOffset <= Int32.MaxValue )
            {
                Int32 bitmapBufferPos = (Int32)wordOffset;
                Int64 readBufferWords = m_ReadBuffer.Length / m_WordSize;
                Int64 bitmapBufferWords = m_BitmapBuffer.Length / m_WordSize;

                while( readBufferPos < nrOfWords )
                {
                    if( (Int64)readBufferPos + 2 > readBufferWords )
                    {
                        throw new RuntimeError( "Incomplete data block." );
                    }

                    UInt16 nrOfRepeats = BitConverter.ToUInt16( m_ReadBuffer, (readBufferPos++) * m_WordSize );
                    UInt16 wordValue = BitConverter.ToUInt16( m_ReadBuffer, (readBufferPos++) * m_WordSize );

                    // Checked before any word of the run is written, so an oversized run leaves
                    // the buffer untouched past its end.
                    if( (Int64)bitmapBufferPos + nrOfRepeats > bitmapBufferWords )
                    {
                        throw new RuntimeError( "Update exceeds bitmap bounds." );
                    }

                    for( UInt32 i = 0; i < nrOfRepeats; i++ )
                    {
                        // GetBytes and ToUInt16 both use machine byte order, so a stored word
                        // reads back as the same value.
                        BitConverter.GetBytes(wordValue).CopyTo(m_BitmapBuffer, (bitmapBufferPos++) * m_WordSize);
                    }
                }
            }
            else
            {
                throw new RuntimeError("Offset too large.");
            }
            
        }

        /// <summary>
        /// Locks the Bitmap object itself, so callers that also lock it never see a half-written
        /// frame. Size and format must match exactly before LockBits is called.
        /// </summary>
        private void CopyBitmapBufferToBitmap( Bitmap bitmap )
        {
            lock( bitmap )
            {
                if( bitmap.Size.Height != m_Height )
                {
                    throw new RuntimeError( "Incorrect bitmap height." );
                }
                else if( bitmap.Size.Width != m_Width )
                {
                    throw new RuntimeError( "Incorrect bitmap width." );
                }
                else if( bitmap.PixelFormat != m_BitmapPixelFormat )
                {
                    throw new RuntimeError( "Incorrect bitmap pixelformat." );
                }

                System.Drawing.Imaging.BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, (int)m_Width, (int)m_Height), ImageLockMode.ReadWrite, m_BitmapPixelFormat);

                try
                {
                    // Copies row by row, each row starting one stride after the last, with 4
                    // bytes per pixel.
                    if( (Int64)m_Width * 4 > (Int64)Math.Abs(bitmapData.Stride) )
                    {
                        throw new RuntimeError( "Bitmap data exceeds bitmap size." );
                    }

                    // One row buffer is reused for every scan line.
                    Int32[] row = new Int32[m_Width];
                    for( Int32 y = 0; y < m_Height; y++ )
                    {
                        for( Int32 x = 0; x < m_Width; x++ )
                        {
                            // The 5- and 6-bit fields are scaled to 8 bits by repeating their top
                            // bits, so 0x1F gives 0xFF and 0x10 gives 0x84.
                            Int32 word = BitConverter.ToUInt16( m_BitmapBuffer, (y * (Int32)m_Width + x) * m_WordSize );
                            // For example, 0xF800 splits into red 31, green 0 and blue 0, which
                            // gives the pixel 0x00FF0000.
                            Int32 red = word >> 11, green = (word >> 5) & 0x3F, blue = word & 0x1F;
                            row[x] = ((red << 3 | red >> 2) << 16) | ((green << 2 | green >> 4) << 8) | (blue << 3 | blue >> 2);
                        }
                        // Rows are addressed from Scan0 by y × Stride, so padding after width × 4
                        // bytes is skipped and a negative stride still reaches row y.
                        Marshal.Copy(row, 0, IntPtr.Add(bitmapData.Scan0, y * bitmapData.Stride), row.Length);
                    }
                }
                finally
                {
                    bitmap.UnlockBits(bitmapData);
                }
            }
        }
    }
}
