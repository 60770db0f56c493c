// Local stand-in for the game's SKALE chain: ganache node, contract deployment, gas faucet, token metadata.
const fs = require("fs");
const http = require("http");
const path = require("path");
const ganache = require("ganache");
const solc = require("solc");

const CONTRACTS = ["GameStats", "Map", "ExampleERC20", "ExampleERC1155"];
const METADATA = {
  name: "Example Token",
  description: "Token 1 of the example ERC1155 on the local chain stand-in.",
  image: "http://127.0.0.1:8546/1.png",
};

function compile() {
  const dir = path.join(__dirname, "contracts");
  const sources = {};
  for (const n of CONTRACTS) sources[n + ".sol"] = { content: fs.readFileSync(path.join(dir, n + ".sol"), "utf8") };
  const input = {
    language: "Solidity",
    sources,
    settings: { evmVersion: "paris", outputSelection: { "*": { "*": ["evm.bytecode.object"] } } },
  };
  const findImports = (p) => {
    try {
      return { contents: fs.readFileSync(require.resolve(p, { paths: [__dirname] }), "utf8") };
    } catch (e) {
      return { error: "not found: " + p };
    }
  };
  const out = JSON.parse(solc.compile(JSON.stringify(input), { import: findImports }));
  const errors = (out.errors || []).filter((e) => e.severity === "error");
  if (errors.length) throw new Error(errors.map((e) => e.formattedMessage).join("\n"));
  return CONTRACTS.map((n) => "0x" + out.contracts[n + ".sol"][n].evm.bytecode.object);
}

async function main() {
  const server = ganache.server({
    wallet: { deterministic: true },
    chain: { chainId: 974399131 },
    logging: { quiet: true },
    miner: { instamine: "eager" },
  });
  await server.listen(8545, "127.0.0.1");
  const rpc = (method, params = []) => server.provider.request({ method, params });
  const [from] = await rpc("eth_accounts");
  const send = async (tx) => {
    const hash = await rpc("eth_sendTransaction", [{ from, ...tx }]);
    const receipt = await rpc("eth_getTransactionReceipt", [hash]);
    if (receipt.status !== "0x1") throw new Error("transaction failed: " + hash);
    return receipt;
  };

  for (const data of compile()) await send({ data, gas: "0x4c4b40" });

  const web = http.createServer(async (req, res) => {
    const reply = (code, body) => {
      res.writeHead(code, { "Content-Type": "application/json" });
      res.end(JSON.stringify(body));
    };
    const p = req.url.split("?")[0].slice(1);
    if (req.method !== "GET") return reply(405, { error: "method not allowed" });
    if (p.endsWith(".json") || p === "") {
      const one = /^[0-9a-fA-F]{64}\.json$/.test(p) && BigInt("0x" + p.slice(0, 64)) === 1n;
      return one ? reply(200, METADATA) : reply(404, { error: "not found" });
    }
    if (!/^0x[0-9a-fA-F]{40}$/.test(p)) return reply(400, { error: "invalid address" });
    try {
      const receipt = await send({ to: p, value: "0xde0b6b3a7640000" });
      reply(200, { txHash: receipt.transactionHash });
    } catch (e) {
      reply(500, { error: String(e.message || e) });
    }
  });
  await new Promise((resolve, reject) => web.once("error", reject).listen(8546, "127.0.0.1", resolve));

  const stop = () => {
    web.close();
    server.close().then(() => process.exit(0), () => process.exit(0));
  };
  process.on("SIGTERM", stop);
  process.on("SIGINT", stop);
  console.log("ready");
}

main().catch((e) => {
  console.error(e);
  process.exit(1);
});
