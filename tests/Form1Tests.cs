/*
 * Checks Form1's board game by invoking its private event handlers through reflection, in the
 * order the form raises them, and then reading its private fields. Most tests start a game with
 * button1_Click first. Every click follows a pointer move, since board_Click gets no coordinates.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace NineOthello
{
	//
	// Form1 のハンドラをフォームと同じ順に呼ぶテスト
	//
	public class Form1Tests
	{
		private Form1 form = new Form1();

		private object Field(string name)
		{
			return typeof(Form1).GetField(name,BindingFlags.NonPublic|BindingFlags.Instance).GetValue(form);
		}

		private void Call(string name,EventArgs e)
		{
			// Passes the form as sender, as its own events would.
			typeof(Form1).GetMethod(name,BindingFlags.NonPublic|BindingFlags.Instance).Invoke(form,new object[]{form,e});
		}

		//
		// 盤の (x,y) ピクセルにポインタを動かす
		//
		private void MovePointer(int x,int y)
		{
			Call("board_MouseMove",new MouseEventArgs(MouseButtons.None,0,x,y,0));
		}

		//
		// マス (x,y) にポインタを動かしてクリックする
		//
		private void ClickMasu(int x,int y)
		{
			// Cells are 30 pixels wide, so cell (4,7) maps to pixel (135,225).
			MovePointer(x*30+15,y*30+15);
			Call("board_Click",EventArgs.Empty);
		}

		private int BoardPixel(int x,int y)
		{
			return ((Bitmap)((PictureBox)Field("board")).BackgroundImage).GetPixel(x,y).ToArgb();
		}

		private int[,] Masu { get { return (int[,])Field("masu"); } }
		private int Player { get { return (int)Field("player"); } }

		[Fact]
		public void NewGamePutsNinePlayersInTheCentre()
		{
			Call("button1_Click",EventArgs.Empty);

			for(int i = 0; i < 9; i++)
			{
				// Row by row, this puts player 1 at (4,4), 5 at (5,5) and 9 at (6,6).
				Assert.Equal(i+1,Masu[4+i%3,4+i/3]);
			}
			Assert.Equal(1,Player);
			Assert.Equal("1のターンです",((Label)Field("labelPlayer")).Text);
		}

		[Fact]
		public void PointerHighlightsTheCellYellow()
		{
			Call("button1_Click",EventArgs.Empty);
			Image before = ((PictureBox)Field("board")).BackgroundImage;
			MovePointer(75,105);
			Assert.Equal(Color.Yellow.ToArgb(),BoardPixel(75,105));

			// 前の絵は捨てられている
			Assert.Throws<ArgumentException>(() => before.Width);
		}

		[Fact]
		public void PlaceTurnsEveryClosedLineAndIllegalCellsChangeNothing()
		{
			Call("button1_Click",EventArgs.Empty);
			Masu[7,4] = 1;

			// 上と右上の二方向を挟む
			ClickMasu(4,7);
			int[,] after = (int[,])Masu.Clone();
			// Upward, 7 and 4 flip against the 1 at (4,4); up-right, 8 and 6 flip against the
			// added 1 at (7,4).
			Assert.Equal(new[]{1,1,1,1,1},new[]{after[4,7],after[4,6],after[4,5],after[5,6],after[6,5]});
			Assert.Equal(5,after[5,5]);
			Assert.Equal(9,after[6,6]);
			Assert.Equal(2,Player);

			// 埋まったマスと挟めないマス
			ClickMasu(5,4);
			ClickMasu(0,0);
			Assert.Equal(after,Masu);
			Assert.Equal(2,Player);
		}

		[Fact]
		public void PassSkipsAPlayerWhoCannotPlace()
		{
			Call("button1_Click",EventArgs.Empty);
			// Player 2 loses its only stone, so the pass skips from 1 to 3.
			Masu[5,4] = 0;

			Call("button2_Click",EventArgs.Empty);
			Assert.Equal(3,Player);
		}

		[Fact]
		public void ErrorPathsLeaveTheGameAsItIs()
		{
			// 開始前のパス
			Call("button2_Click",EventArgs.Empty);
			Assert.Null(Field("masu"));

			// 盤の外へ動かしてクリック
			Call("button1_Click",EventArgs.Empty);
			MovePointer(225,225);
			// The pointer goes to cell (7,7), then to pixel column 345, past the board, so the
			// click must use this last position.
			MovePointer(345,225);
			int[,] before = (int[,])Masu.Clone();
			Call("board_Click",EventArgs.Empty);
			Assert.Equal(before,Masu);
			Assert.Equal(1,Player);
			Assert.NotEqual(Color.Yellow.ToArgb(),BoardPixel(345,225));

			// 誰も置けない
			Array.Clear(Masu,0,Masu.Length);
			// With every cell zero, the pass finds no player to hand over to and keeps player 1.
			Call("button2_Click",EventArgs.Empty);
			Assert.Equal(1,Player);
		}
	}
}
