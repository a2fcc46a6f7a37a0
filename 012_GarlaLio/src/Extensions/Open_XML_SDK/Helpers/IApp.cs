/*
 * Contract for a document app: lifecycle calls by file name, plus loading and saving through a
 * MemoryStream, each returning a bool.
 */
using System.IO;

namespace GarlaLio.Extensions.Open_XML_SDK.Helpers
{
    public interface IApp
    {
        void Create(string InputFileName);
        void Open(string InputFileName);
        void Save(string OutputFileName);
        void Close();
        bool OpenFile(string f, MemoryStream output);
        bool SaveFile(string f, MemoryStream file);
    }
}
