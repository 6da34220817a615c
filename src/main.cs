using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace NineOthello
{
	//
	// フォーム
	//
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox board;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Label labelPlayer;

		private int[,] masu;

		/// <summary>
		/// 使用するリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.board = new System.Windows.Forms.PictureBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.labelPlayer = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.board)).BeginInit();
			this.SuspendLayout();
			// 
			// board
			// 
			this.board.BackColor = System.Drawing.Color.White;
			this.board.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.board.Location = new System.Drawing.Point(113, 26);
			this.board.Name = "board";
			this.board.Size = new System.Drawing.Size(330, 330);
			this.board.TabIndex = 0;
			this.board.TabStop = false;
			this.board.MouseMove += new System.Windows.Forms.MouseEventHandler(this.board_MouseMove);
			this.board.Click += new System.EventHandler(this.board_Click);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(18, 44);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(89, 43);
			this.button1.TabIndex = 1;
			this.button1.Text = "ゲームスタート";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(18, 103);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(89, 23);
			this.button2.TabIndex = 2;
			this.button2.Text = "パス";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// labelPlayer
			// 
			this.labelPlayer.AutoSize = true;
			this.labelPlayer.Location = new System.Drawing.Point(111, 359);
			this.labelPlayer.Name = "labelPlayer";
			this.labelPlayer.Size = new System.Drawing.Size(0, 12);
			this.labelPlayer.TabIndex = 3;
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(521, 469);
			this.Controls.Add(this.labelPlayer);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.board);
			this.Name = "Form1";
			this.Text = "Form1";
			((System.ComponentModel.ISupportInitialize)(this.board)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		private System.ComponentModel.IContainer components = null;

		//
		// フィールド
		//
		private int masuCountX = 11;
		private int masuCountY = 11;
		private int masuWidth = 30;
		private int masuHeight = 30;

		private bool enableGame = false;

		private int mouseX = 0;
		private int mouseY = 0;

		private int masuX = 0;
		private int masuY = 0;

		private int currentHighlightMasuX = 0;
		private int currentHighlightMasuY = 0;

		private int player = 0;

		//
		// コンストラクタ
		//
		public Form1()
		{
			InitializeComponent();
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			InitializeMasu();
			DrawBoard();
			enableGame = true;
		}


		//
		// 盤の初期化
		//
		private void InitializeMasu()
		{
			masu = new int[masuCountX,masuCountY];

			for(int x = 0; x < masuCountX; x++)
			{
				for(int y = 0; y < masuCountY; y++)
				{
					masu[x,y] = 0;
				}
			}

			// Nine players start with one piece each, filling the centre 3x3 block, cells 4 to 6.
			masu[4,4] = 1;
			masu[5,4] = 2;
			masu[6,4] = 3;
			masu[4,5] = 4;
			masu[5,5] = 5;
			masu[6,5] = 6;
			masu[4,6] = 7;
			masu[5,6] = 8;
			masu[6,6] = 9;

			player = 1;
		}

		private void DrawMasu(Graphics g)
		{
			Font font = new Font("ＭＳ ゴシック",15);

			for(int x = 0; x < masuCountX; x++)
			{
				for(int y = 0; y < masuCountY; y++)
				{
					if(masu[x,y] > 0)g.DrawString(masu[x,y].ToString(),font,Brushes.Black,x*masuWidth,y*masuHeight);
				}
			}
			font.Dispose();

		}

		//
		// 現在ハイライトしている箱を描く
		//
		private void DrawCurrentMasu(Graphics g)
		{
			if(currentHighlightMasuX>=0 && currentHighlightMasuX<masuCountX && currentHighlightMasuY>=0 && currentHighlightMasuY<masuCountY)
			{
				g.FillRectangle(Brushes.Yellow,currentHighlightMasuX * masuWidth,currentHighlightMasuY * masuHeight,masuWidth,masuHeight);
			}

		}
		//
		// 盤を描く
		//
		private void DrawBoard()
		{
			Bitmap bmp = new Bitmap(board.Width,board.Height);
			Pen pen = new Pen(Brushes.Black,1);

			using(Graphics g = Graphics.FromImage(bmp))
			{

				g.FillRectangle(Brushes.White,new Rectangle(0,0,board.Width,board.Height));

				for(int x = 1; x < masuCountX; x++)
				{
					g.DrawLine(pen,x*masuWidth,0,x*masuWidth,board.Height);
				}

				for(int y = 1; y < masuCountY; y++)
				{
					g.DrawLine(pen,0,y*masuHeight,board.Width,y*masuHeight);
				}

				// The highlight is drawn before the numbers so the digits stay visible on top.
				if(enableGame)
				{
					DrawCurrentMasu(g);
				}

				DrawMasu(g);

			}
			pen.Dispose();

			if(board.BackgroundImage != null)board.BackgroundImage.Dispose();
			board.BackgroundImage = bmp;
			board.Invalidate();
			board.Update();

			labelPlayer.Text = string.Format("{0}のターンです",player);
		}


		//
		// 次のプレイヤーに移行する
		//
		private void ToNextPlayer()
		{
			// Steps through at most nine players, wrapping 9 to 1, and stops at the first one with
			// a legal move. If nobody can move, nine steps bring the turn back to the same player;
			// for example, from 3 it tries 4 to 9, then 1, 2 and 3.
			for(int i = 0; i < 9; i++)
			{
				player = (player==9)?1:player+1;
				if(CheckPutable(player))
					break;
			}

			DrawBoard();
		}


		private void board_Click(object sender, System.EventArgs e)
		{
			if(!enableGame)return;
			if(currentHighlightMasuX>=masuCountX || currentHighlightMasuY>=masuCountY)return;

			if(CheckAndPut(currentHighlightMasuX,currentHighlightMasuY,player,true))
			{
				// The placed cell is set after CheckAndPut, because Put only fills the cells
				// between the two ends.
				masu[currentHighlightMasuX,currentHighlightMasuY] = player;
				DrawBoard();
				ToNextPlayer();
			}


		}

		//
		// どこか置けるか
		//
		private bool CheckPutable(int player)
		{
			for(int x = 0; x < masuCountX; x++)
			{
				for(int y = 0; y < masuCountY; y++)
				{
					if(CheckAndPut(x,y,player,false))
					{
						return true;
					}
				}
			}

			return false;

		}

		//
		// 指定されたマスに置けるか調べる
		//
		private bool CheckAndPut(int putX,int putY,int player,bool isPut)
		{
			bool returnFlag = false;
			if(masu[putX,putY]!=0)
				return false;

			for(int vectorX=-1; vectorX<=1; vectorX++)
			{
				// 10 is the last index of the 11-cell board.
				if(putX+vectorX<0 || putX+vectorX>10)
					continue;

				for(int vectorY=-1; vectorY<=1; vectorY++)
				{
					if(vectorX==0 && vectorY==0)
						continue;

					if(putY+vectorY<0 || putY+vectorY>10)
						continue;

					// The neighbour must hold another player's piece for a capture to start.
					if(masu[putX+vectorX,putY+vectorY]==player)
						continue;

					if(!(masu[putX+vectorX,putY+vectorY]>0))
						continue;

					if(IsPutableVector(putX+vectorX,putY+vectorY,vectorX,vectorY,player))
					{
						if(isPut)
						{
							// When placing, every qualifying direction is flipped rather than just
							// the first. Check mode returns on the first one found.
							Put(putX,putY,vectorX,vectorY,player);
							returnFlag = true;
						}
						else
						{
							return true;
						}
					}
				}
			}

			return returnFlag;
		}

		//
		// 置く
		//
		private void Put(int x,int y,int vectorX,int vectorY,int player)
		{
			// This loop ends only because IsPutableVector already found this player's piece
			// further along. The starting cell itself is not written here.
			while(masu[x+vectorX,y+vectorY]!=player)
			{
				x+=vectorX;
				y+=vectorY;
				masu[x,y] = player;
			}
		}

		//
		// 指定されたベクトルで置けるかどうか
		//
		private bool IsPutableVector(int x,int y,int vectorX,int vectorY,int player)
		{

			// An empty cell or the board edge before reaching an own piece means no capture in
			// this direction.
			while(x+vectorX>=0 && x+vectorX<masuCountX && y+vectorY>=0 && y+vectorY<masuCountY)
			{
				x += vectorX;
				y += vectorY;

				if(masu[x,y]==0)
				{
					return false;
				}

				if(masu[x,y]==player)
				{
					return true;
				}
			}

			return false;
		}

		//
		// マウス移動可変
		//
		private void board_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(!enableGame)return;

			mouseX = e.X;
			mouseY = e.Y;

			// Converts pixels to cells; for example, x = 95 gives 95 / 30 = cell 3.
			masuX = mouseX / masuWidth;
			masuY = mouseY / masuHeight;

			// The board is redrawn only when the pointer enters a different cell.
			if(!(currentHighlightMasuX == masuX && currentHighlightMasuY == masuY))
			{
				currentHighlightMasuX = masuX;
				currentHighlightMasuY = masuY;
				DrawBoard();
			}
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			if(!enableGame)return;
			ToNextPlayer();
		}



	}


	public class Board
	{
		public Board()
		{
		}
	}

}
