using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace PTLSystems.Service.PublicF
{
    /// <summary>
    /// Builds one barcode label PDF per batch and opens it with the default viewer.
    /// </summary>
    public class CreatPDF
    {
        /// <summary>
        /// 生成打印PDF文件
        /// </summary>
        /// <param name="batchid"></param>
        /// <param name="printinfo"></param>
        public void CreatPDFFile(string batchid,List<string> printinfo)
        {
            // A page of 170 by 170 points, which is 72 points per inch, gives a label about 6 cm
            // square. The margins are left 1, right 0, top 1 and bottom 0.
            Rectangle rectangle = new Rectangle(170, 170);
            Document document = new Document(rectangle,1,0,1,0);
            FileStream stream = null;
            try
            {
                // The file is written to a fixed folder that must already exist. FileMode.Create
                // overwrites an earlier PDF with the same batchid.
                stream = new FileStream("D:\\DAS\\" + batchid+".pdf", FileMode.Create);
                PdfWriter.GetInstance(document, stream);
                document.AddTitle("示例演示有限公司");
                document.AddSubject("箱号打印");
                document.AddKeywords("boxcode");
                document.AddCreator("DAS");
                document.AddAuthor("Example Author");
                document.Open();
                // Both fonts are loaded from the Windows font folder and are not embedded, so if
                // either file is missing CreateFont throws before any page is written.
                BaseFont bf = BaseFont.CreateFont("C:\\Windows\\Fonts\\SIMKAI.TTF", BaseFont.IDENTITY_H, BaseFont.NOT_EMBEDDED);
                Font fSunText = new Font(bf, 9, Font.BOLD);
                //初始化条形码字体
                string word;
                // The barcode is drawn by a font, from the order number alone: the barcode font
                // has no glyphs for the label prefix.
                BaseFont baseFont = BaseFont.CreateFont("C:\\Windows\\Fonts\\C39QRTR.TTF", BaseFont.IDENTITY_H, BaseFont.NOT_EMBEDDED);
                Font font = new Font(baseFont, 26, Font.NORMAL);
                foreach(string temp in printinfo)
                {
                    // Each order number gets its own page. An empty list leaves a document with no
                    // content added.
                    document.NewPage();
                    word = "订单号：" + temp;
                    document.Add(new Paragraph(word, fSunText));
                    Paragraph paragraph = new Paragraph(temp, font);
                    paragraph.Leading = 22;
                    document.Add(paragraph);
                }
            }
            catch (Exception e)
            {
                // Rethrowing here skips Close and Process.Start, so on failure only the file stream
                // is closed, which leaves the file unlocked.
                if (stream != null) stream.Close();
                throw e;
            }
            document.Close();
            string path = "D:\\DAS\\" + batchid + ".pdf";
            // Opens the file with whatever program is associated with .pdf on the machine.
            Process.Start(path);
        }
    }
}
